/*
 * Runs the Steam peer-to-peer layer: messages are binary-serialized and sent to one peer or to
 * every other registered player, and Update drains the game channel and dispatches each packet.
 * Ping and Pong are answered here. Other behaviour messages go to the first scene
 * MonoBehaviour_Network they address, and if that handler returns true on the host, the message is
 * relayed to every other peer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Steamworks;
using UnityEngine;

[Serializable]
public class Message_Ping : Message
{
    /// <summary>
    /// A stamp from the sender's Time.time, echoed back unchanged in the Pong.
    /// </summary>
    public float sentTime;

    public Message_Ping(Messages type, float sentTime) : base(type)
    {
        this.sentTime = sentTime;
    }
}

/// <summary>
/// The peer network over Steam: the host decides, the others send their requests to it.
/// </summary>
public class Raft_Network : MonoBehaviour
{
    public static bool IsHost { get; private set; }
    public static bool InMenuScene;

    public NetworkIDManager NetworkIDManager;
    public CSteamID HostID;
    [SerializeField] private float pingInterval = 1f;

    private readonly Dictionary<CSteamID, Network_Player> players = new Dictionary<CSteamID, Network_Player>();
    private float pingTimer;
    private float bandwidthTimer;
    private int bytesSent;

    /// <summary>Round trip to the host in milliseconds; 0 on the host.</summary>
    public float Ping { get; private set; }

    public int TotalKiloBytesSentPerSecond { get; private set; }

    private void Awake()
    {
        ComponentManager<Raft_Network>.Value = this;
        // Compared once here; HostID must already be set, and a later change does not update
        // IsHost.
        IsHost = HostID == SteamUser.GetSteamID();
    }

    public void AddPlayer(Network_Player player)
    {
        players[player.steamID] = player;
    }

    public Network_Player GetLocalPlayer()
    {
        return GetPlayerFromID(SteamUser.GetSteamID());
    }

    public Network_Player GetPlayerFromID(CSteamID id)
    {
        players.TryGetValue(id, out Network_Player player);
        return player;
    }

    public void SendP2P(CSteamID id, Message message, EP2PSend sendType, NetworkChannel channel)
    {
        using (MemoryStream stream = new MemoryStream())
        {
            new BinaryFormatter().Serialize(stream, message);
            bytesSent += (int)stream.Length;
            SteamNetworking.SendP2PPacket(id, stream.ToArray(), (uint)stream.Length, sendType, (int)channel);
        }
    }

    public void RPC(Message message, Target target, EP2PSend sendType, NetworkChannel channel)
    {
        // Every registered player but the local one receives it, including the peer the message
        // came from.
        foreach (CSteamID id in players.Keys)
        {
            if (id != SteamUser.GetSteamID())
            {
                SendP2P(id, message, sendType, channel);
            }
        }
    }

    private void Update()
    {
        // Loops until the channel is empty, so all packets queued since the last frame are handled
        // in this frame.
        while (SteamNetworking.IsP2PPacketAvailable(out uint size, (int)NetworkChannel.Channel_Game))
        {
            byte[] data = new byte[size];
            SteamNetworking.ReadP2PPacket(data, size, out uint read, out CSteamID remoteID, (int)NetworkChannel.Channel_Game);
            // Only the bytes actually read are deserialized.
            using (MemoryStream stream = new MemoryStream(data, 0, (int)read))
            {
                Receive((Message)new BinaryFormatter().Deserialize(stream), remoteID);
            }
        }
        pingTimer += Time.deltaTime;
        // The host never pings itself, which leaves Ping at 0 there.
        if (!IsHost && pingTimer >= pingInterval)
        {
            pingTimer = 0f;
            SendP2P(HostID, new Message_Ping(Messages.Ping, Time.time), EP2PSend.k_EP2PSendUnreliable, NetworkChannel.Channel_Game);
        }
        bandwidthTimer += Time.deltaTime;
        if (bandwidthTimer >= 1f)
        {
            bandwidthTimer = 0f;
            // Integer division: 3000 bytes in the second show as 2 KB.
            TotalKiloBytesSentPerSecond = bytesSent / 1024;
            bytesSent = 0;
        }
    }

    private void Receive(Message message, CSteamID remoteID)
    {
        switch (message.Type)
        {
            case Messages.Ping:
                // Echoes the original stamp so the sender measures against its own clock.
                SendP2P(remoteID, new Message_Ping(Messages.Pong, ((Message_Ping)message).sentTime), EP2PSend.k_EP2PSendUnreliable, NetworkChannel.Channel_Game);
                return;
            case Messages.Pong:
                // Sent at 10.0 s and back at 10.08 s gives 80 ms.
                Ping = (Time.time - ((Message_Ping)message).sentTime) * 1000f;
                return;
        }
        Message_NetworkBehaviour behaviourMessage = message as Message_NetworkBehaviour;
        if (behaviourMessage == null)
        {
            return;
        }
        foreach (MonoBehaviour_Network behaviour in FindObjectsOfType<MonoBehaviour_Network>())
        {
            // Stops at the first matching behaviour; later matches never see the message.
            if (behaviourMessage.IsFor(behaviour))
            {
                if (behaviour.Deserialize(behaviourMessage, remoteID) && IsHost)
                {
                    // Relays the whole message, so the originating peer receives its own message
                    // back.
                    RPC(message, Target.Other, EP2PSend.k_EP2PSendReliable, NetworkChannel.Channel_Game);
                }
                return;
            }
        }
    }
}
