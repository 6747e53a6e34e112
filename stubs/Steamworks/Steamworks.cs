// Stand-in for Steamworks.NET (the Steam client's API, a host program that cannot run here): user ids
// and the P2P send types.
using System;

namespace Steamworks
{
    [Serializable]
    public struct CSteamID : IEquatable<CSteamID>
    {
        public ulong m_SteamID;

        public CSteamID(ulong id)
        {
            m_SteamID = id;
        }

        public static bool operator ==(CSteamID a, CSteamID b) { return a.m_SteamID == b.m_SteamID; }
        public static bool operator !=(CSteamID a, CSteamID b) { return !(a == b); }
        public bool Equals(CSteamID other) { return this == other; }
        public override bool Equals(object other) { return other is CSteamID id && this == id; }
        public override int GetHashCode() { return m_SteamID.GetHashCode(); }
        public override string ToString() { return m_SteamID.ToString(); }
    }

    public enum EP2PSend
    {
        k_EP2PSendUnreliable,
        k_EP2PSendUnreliableNoDelay,
        k_EP2PSendReliable,
        k_EP2PSendReliableWithBuffering
    }
}
