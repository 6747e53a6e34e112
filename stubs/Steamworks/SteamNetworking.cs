// Stand-in for Steamworks.NET's user and P2P networking (the Steam client, a host program that cannot
// run here). Packets are kept in memory with sender, receiver and channel: the ones addressed to the
// signed-in user are read back; the others stay in Packets, where a caller can read them or put one in.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Steamworks
{
    public static class SteamUser
    {
        /// <summary>The signed-in user; a setting of the stand-in.</summary>
        public static CSteamID SignedInUser = new CSteamID(1UL);

        public static CSteamID GetSteamID()
        {
            return SignedInUser;
        }
    }

    public class P2PPacket
    {
        public CSteamID from;
        public CSteamID to;
        public int channel;
        public byte[] data;
    }

    public static class SteamNetworking
    {
        public static readonly List<P2PPacket> Packets = new List<P2PPacket>();

        public static bool SendP2PPacket(CSteamID steamIDRemote, byte[] pubData, uint cubData, EP2PSend eP2PSendType, int nChannel = 0)
        {
            Packets.Add(new P2PPacket { from = SteamUser.GetSteamID(), to = steamIDRemote, channel = nChannel, data = pubData.Take((int)cubData).ToArray() });
            return true;
        }

        public static bool IsP2PPacketAvailable(out uint pcubMsgSize, int nChannel = 0)
        {
            P2PPacket packet = Next(nChannel);
            pcubMsgSize = packet == null ? 0U : (uint)packet.data.Length;
            return packet != null;
        }

        public static bool ReadP2PPacket(byte[] pubDest, uint cubDest, out uint pcubMsgSize, out CSteamID psteamIDRemote, int nChannel = 0)
        {
            P2PPacket packet = Next(nChannel);
            pcubMsgSize = 0U;
            psteamIDRemote = default(CSteamID);
            if (packet == null)
            {
                return false;
            }
            Packets.Remove(packet);
            pcubMsgSize = Math.Min(cubDest, (uint)packet.data.Length);
            Array.Copy(packet.data, pubDest, pcubMsgSize);
            psteamIDRemote = packet.from;
            return true;
        }

        private static P2PPacket Next(int channel)
        {
            return Packets.FirstOrDefault(p => p.to == SteamUser.GetSteamID() && p.channel == channel);
        }
    }
}
