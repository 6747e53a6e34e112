/*
 * Launches firework rockets and keeps peers in step. A launch always spawns the rocket locally
 * first. On the host it also sends the position, direction and color index to every other peer. A
 * receiving peer's Deserialize spawns the same rocket through Launch, which sends nothing, so the
 * rocket is not echoed back. A launch on a peer that is not the host spawns only there. Messages
 * of other types go to the base handler.
 */
using System;
using Steamworks;
using UnityEngine;

/// <summary>
/// Carries everything needed to spawn the same rocket on another peer.
/// </summary>
[Serializable]
public class Message_FireworkLaunch : Message_NetworkBehaviour
{
    public Vector3 position;
    public Vector3 direction;
    public int colorIndex;

    public Message_FireworkLaunch(Messages type, MonoBehaviour_Network behaviour, Vector3 position, Vector3 direction, int colorIndex) : base(type, behaviour)
    {
        this.position = position;
        this.direction = direction;
        this.colorIndex = colorIndex;
    }
}

/// <summary>
/// On each player: launches firework rockets.
/// </summary>
public class FireworkHand : MonoBehaviour_Network
{
    [SerializeField] private FireworkRocket rocketPrefab;

    /// <summary>
    /// The flag tells a rocket from the hand from one of a block; both fly the same.
    /// </summary>
    public void LaunchFireworkNetworked(Vector3 position, Vector3 direction, bool fromHand, int colorIndex)
    {
        Launch(position, direction, colorIndex);
        // Only the host sends the launch on to the other peers.
        if (Raft_Network.IsHost)
        {
            ComponentManager<Raft_Network>.Value.RPC(new Message_FireworkLaunch(Messages.FireworkHand_Launch, this, position, direction, colorIndex), Target.Other, EP2PSend.k_EP2PSendReliable, NetworkChannel.Channel_Game);
        }
    }

    private void Launch(Vector3 position, Vector3 direction, int colorIndex)
    {
        // The rocket faces along the launch direction, and its color index is set on the new
        // instance.
        Instantiate(rocketPrefab, position, Quaternion.LookRotation(direction), null).colorIndex = colorIndex;
    }

    public override bool Deserialize(Message_NetworkBehaviour msg, CSteamID remoteID)
    {
        Message_FireworkLaunch launch = msg as Message_FireworkLaunch;
        // Any message that is not a firework launch falls through to the base handler.
        if (launch != null)
        {
            Launch(launch.position, launch.direction, launch.colorIndex);
            return false;
        }
        return base.Deserialize(msg, remoteID);
    }
}
