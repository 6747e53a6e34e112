using UnityEngine;

public static class BlockCreator
{
    /// <summary>
    /// The last step of building: the block is made, given its index and registered, then finishes its placement.
    /// </summary>
    public static Block PlaceBlock(Block prefab, Vector3 position, Quaternion rotation)
    {
        Block block = Object.Instantiate(prefab, position, rotation, null);
        block.ObjectIndex = SaveAndLoad.GetUniqueObjectIndex();
        NetworkIDManager.AddNetworkID(block, typeof(Block));
        block.OnFinishedPlacement();
        return block;
    }

    /// <summary>
    /// The block goes here and for the others; the player is who removed it, null when the game did.
    /// </summary>
    public static void RemoveBlockNetwork(Block block, Network_Player player, bool removedByGame)
    {
        Raft_Network network = ComponentManager<Raft_Network>.Value;
        network.RPC(new Message_NetworkBehaviour_ID(Messages.BlockCreator_RemoveBlock, network.NetworkIDManager, block.ObjectIndex), Target.Other, Steamworks.EP2PSend.k_EP2PSendReliable, NetworkChannel.Channel_Game);
        Object.Destroy(block.gameObject);
    }
}
