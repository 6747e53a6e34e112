/*
 * An indexed network message that also names a player, such as the speaker that Dialogue sends.
 */
using System;
using Steamworks;

[Serializable]
public class Message_NetworkBehaviour_ID_SteamID : Message_NetworkBehaviour_ID
{
    public CSteamID SteamID;

    public Message_NetworkBehaviour_ID_SteamID(Messages type, MonoBehaviour_Network behaviour, uint objectIndex, CSteamID steamID) : base(type, behaviour, objectIndex)
    {
        SteamID = steamID;
    }
}
