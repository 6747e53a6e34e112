using System;
using Steamworks;

/// <summary>
/// The board's network object: a square pressed on another peer reaches its board here.
/// </summary>
public class TicTacToe : MonoBehaviour_ID_Network
{
    public override bool Deserialize(Message_NetworkBehaviour msg, CSteamID remoteID)
    {
        if (msg.Type == Messages.TicTacToe_Interact)
        {
            return GetComponentInParent<Block_TicTacToe>().InteractWithButton(((Message_TicTacToe)msg).buttonIndex);
        }
        return base.Deserialize(msg, remoteID);
    }
}

[Serializable]
public class Message_TicTacToe : Message_NetworkBehaviour_ID
{
    public int buttonIndex;

    public Message_TicTacToe(Messages type, MonoBehaviour_Network behaviour, uint objectIndex, int buttonIndex) : base(type, behaviour, objectIndex)
    {
        this.buttonIndex = buttonIndex;
    }
}
