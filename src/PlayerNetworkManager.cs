using System.Collections.Generic;
using Steamworks;

/// <summary>
/// On each player; what is sent through it reaches the same player's manager on the other peers.
/// </summary>
public class PlayerNetworkManager : MonoBehaviour_Network
{
    public static List<Brick_Wet> allBricks = new List<Brick_Wet>();

    /// <summary>
    /// The brick's pickup goes into this player's inventory and the brick goes. It leaves the list at
    /// once, so a second pickup in the same frame, before the brick is destroyed, gives nothing.
    /// </summary>
    public void PickupWetBrick(Brick_Wet brick)
    {
        if (!allBricks.Remove(brick))
        {
            return;
        }
        GetComponentInParent<Network_Player>().Inventory.AddItem(brick.pickup.item.UniqueName, brick.pickup.amount);
        Destroy(brick.gameObject);
    }

    public override bool Deserialize(Message_NetworkBehaviour msg, CSteamID remoteID)
    {
        Message_Brick brickMessage = msg as Message_Brick;
        Brick_Wet brick = brickMessage == null ? null : allBricks.Find(b => b.ObjectIndex == brickMessage.brickObjectIndex);
        switch (msg.Type)
        {
            case Messages.Brick_Complete:
                brick.OnFinishedDrying();
                return false;
            case Messages.Brick_Pickup:
                if (brick == null)
                {
                    return false;
                }
                PickupWetBrick(brick);
                return true;
        }
        return base.Deserialize(msg, remoteID);
    }
}
