using System;

/// <summary>
/// Reaches the behaviour of the same type on the other peer, under the same player when it sits under one.
/// </summary>
[Serializable]
public class Message_NetworkBehaviour : Message
{
    private string behaviourType;
    private ulong ownerID;

    public Message_NetworkBehaviour(Messages type, MonoBehaviour_Network behaviour) : base(type)
    {
        behaviourType = behaviour.GetType().Name;
        ownerID = OwnerID(behaviour);
    }

    public bool IsFor(MonoBehaviour_Network behaviour)
    {
        return behaviour.GetType().Name == behaviourType && OwnerID(behaviour) == ownerID;
    }

    private static ulong OwnerID(MonoBehaviour_Network behaviour)
    {
        Network_Player owner = behaviour.GetComponentInParent<Network_Player>();
        return owner == null ? 0UL : owner.steamID.m_SteamID;
    }
}
