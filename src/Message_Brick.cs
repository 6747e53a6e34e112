/*
 * A network message that carries a brick's object index along with the message type and its target
 * behaviour; Brick_Wet sends it for drying completion and pickup.
 */
using System;
using UnityEngine;

[Serializable]
public class Message_Brick : Message_NetworkBehaviour
{
    public uint brickObjectIndex;
    public Message_Brick(Messages type, MonoBehaviour_Network behaviour, uint brickObjectIndex) : base(type, behaviour)
    {
        this.brickObjectIndex = brickObjectIndex;
    }
}
