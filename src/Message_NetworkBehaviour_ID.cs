using System;

/// <summary>
/// Sent through the NetworkIDManager to the object with this index.
/// </summary>
[Serializable]
public class Message_NetworkBehaviour_ID : Message_NetworkBehaviour
{
    public uint ObjectIndex;

    public Message_NetworkBehaviour_ID(Messages type, MonoBehaviour_Network behaviour, uint objectIndex) : base(type, behaviour)
    {
        ObjectIndex = objectIndex;
    }
}
