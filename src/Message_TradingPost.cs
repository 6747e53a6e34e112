/*
 * A trading-post message with an int value; the raw ulong is wrapped in a CSteamID.
 */
using System;
using Steamworks;

[Serializable]
public class Message_TradingPost : Message_NetworkBehaviour_ID_SteamID
{
    public int value;

    public Message_TradingPost(Messages type, MonoBehaviour_Network behaviour, uint objectIndex, ulong steamID, int value) : base(type, behaviour, objectIndex, new CSteamID(steamID))
    {
        this.value = value;
    }
}
