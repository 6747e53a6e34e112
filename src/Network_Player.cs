/*
 * Holds one player's Steam ID and scene references, and looks up its child components on each
 * property read. In Awake, the player whose steamID matches the local Steam user becomes the
 * registered local player, and every player adds itself to the network's table keyed by steamID.
 */
using Steamworks;
using UnityEngine;

/// <summary>
/// One on each player; ComponentManager&lt;Network_Player&gt;.Value is the local one.
/// </summary>
public class Network_Player : MonoBehaviour
{
    public CSteamID steamID;
    public Transform playerPivot;
    public PlayerModel currentModel;
    public Animator cameraBobAnimator;
    public FlightCamera flightCamera;

    public CarryingComponent CarryingComponent
    {
        // Searched on every read; nothing is cached.
        get { return GetComponentInChildren<CarryingComponent>(); }
    }

    public PlayerInventory Inventory
    {
        get { return GetComponentInChildren<PlayerInventory>(); }
    }

    public PlayerNetworkManager PlayerNetworkManager
    {
        get { return GetComponentInChildren<PlayerNetworkManager>(); }
    }

    public FireworkHand FireworkHand
    {
        get { return GetComponentInChildren<FireworkHand>(); }
    }

    public PlayerScript PlayerScript
    {
        get { return GetComponentInChildren<PlayerScript>(); }
    }

    public PersonController PersonController
    {
        get { return GetComponentInChildren<PersonController>(); }
    }

    /// <summary>
    /// Players join a running network and register with it.
    /// </summary>
    private void Awake()
    {
        if (steamID == SteamUser.GetSteamID())
        {
            ComponentManager<Network_Player>.Value = this;
        }
        // Relies on Raft_Network having set ComponentManager<Raft_Network>.Value in its own Awake
        // before this runs.
        ComponentManager<Raft_Network>.Value.AddPlayer(this);
    }
}
