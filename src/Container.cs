/*
 * Lets players take networked carryable items from a world object. Interacting while empty-handed
 * requests a spawn. The host assigns a unique object index, spawns the item locally and broadcasts
 * it; a client asks the host, which checks the sender and spawns with its own index. Spawned items
 * are tracked in a list. On the host, maxItems caps that list by destroying the first surviving
 * item, and items are shown or hidden along with the container. Destruction is sent from the host,
 * which tells other peers which index to remove.
 */
using FMODUnity;
using Steamworks;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Message_Container_ObjectIndex : Message_NetworkBehaviour_ID_SteamID
{
    /// <summary>
    /// Index of the spawned item; it is zero in a client's request and filled in by the host.
    /// </summary>
    public uint itemObjectIndex;

    public Message_Container_ObjectIndex(Messages type, MonoBehaviour_Network behaviour, uint networkID_ObjectIndex, CSteamID steamID, uint itemObjectIndex) : base(type, behaviour, networkID_ObjectIndex, steamID)
    {
        this.itemObjectIndex = itemObjectIndex;
    }
}
public class Container : MonoBehaviour_ID_Network, IRaycastable
{
    /// <summary>
    /// Zero or less disables the cap in SpawnObjectLocal.
    /// </summary>
    [SerializeField] private int maxItems = 5;
    public List<CarryNetworked> spawnedItems = new List<CarryNetworked>();
    [SerializeField] private CarryNetworked objectToSpawn = default;
    [SerializeField] private Transform spawnLocation = default;
    public AreaZone zoneLimitation;
    [SerializeField, EventRef] private string eventRef_takeFromContainer = default;
    private Raft_Network _network;

    private DisplayTextManager displayText;
    private Network_Player localPlayer;

    /// <summary>
    /// Looked up lazily on first use, so the network manager is found even if this runs before
    /// other setup.
    /// </summary>
    private Raft_Network Network
    {
        get
        {
            if (_network == null)
            {
                _network = ComponentManager<Raft_Network>.Value;
            }

            return _network;
        }
    }

    protected virtual void Awake()
    {

    }
    protected virtual void Start()
    {
        displayText = ComponentManager<DisplayTextManager>.Value;
    }

    protected virtual void OnEnable()
    {
        // Spawned items follow the container's enabled state; destroyed entries are skipped.
        foreach (CarryNetworked spawnedItem in spawnedItems)
        {
            if (spawnedItem != null)
            {
                spawnedItem.gameObject.SetActiveSafe(true);
            }
        }
    }
    protected virtual void OnDisable()
    {
        foreach (CarryNetworked spawnedItem in spawnedItems)
        {
            if (spawnedItem != null)
            {
                spawnedItem.gameObject.SetActiveSafe(false);
            }
        }
    }

    public void OnIsRayed()
    {
        if (MyInput.GetButtonDown("Interact"))
        {
            if (localPlayer == null)
                localPlayer = ComponentManager<Network_Player>.Value;

            // Only an empty-handed player may take a new item.
            if (!localPlayer.CarryingComponent.IsCarrying)
            {
                SpawnObjectNetworked(objectToSpawn.gameObject);
            }
        }
    }

    public void OnRayEnter()
    {
        if (localPlayer == null)
            localPlayer = ComponentManager<Network_Player>.Value;

        if (!localPlayer.CarryingComponent.IsCarrying)
        {
            displayText.ShowText(Helper.GetTerm("Game/PickUp"), MyInput.Keybinds["Interact"].MainKey);
        }
    }

    public void OnRayExit()
    {
        displayText.HideDisplayTexts();
    }

    /// <summary>
    /// Removes every item locally and sends no network message; OnPreDestroy runs before each
    /// Destroy.
    /// </summary>
    public void DestroyAllItems()
    {
        for (int i = 0; i < spawnedItems.Count; i++)
        {
            CarryNetworked item = spawnedItems[i];
            if (item == null)
                continue;

            item.OnPreDestroy();
            Destroy(item.gameObject);
        }
        spawnedItems.Clear();
    }
    public virtual CarryNetworked SpawnObjectLocal(Network_Player player, uint spawnedObjectIndex)
    {
        if (Raft_Network.IsHost)
        {
            // On the host, a full container first destroys its first non-null item over the
            // network. With maxItems 5 and five items, one goes, so the count is back to 5 after
            // the add.
            if (maxItems > 0 && spawnedItems.Count >= maxItems)
            {
                for (int i = 0; i < spawnedItems.Count; i++)
                {
                    CarryNetworked item = spawnedItems[i];
                    if (item != null)
                    {
                        DestroyItemNetworked(item.ObjectIndex);
                        break;
                    }
                }
            }
        }

        CarryNetworked newCarryItem = Instantiate(objectToSpawn, spawnLocation.position, Quaternion.identity, transform);
        newCarryItem.ZoneLimitation = zoneLimitation;
        newCarryItem.Initialize(spawnedObjectIndex, transform);
        // The item removes itself from the list when destroyed, which keeps the count right for
        // the cap.
        newCarryItem.OnDestroyed += () =>
        {
            spawnedItems.Remove(newCarryItem);
        };
        spawnedItems.Add(newCarryItem);


        // Carrying starts only for a known player whose carry script has OnStartCarry subscribers,
        // and the take sound plays only in that case.
        if (player != null && newCarryItem != null && newCarryItem.carryScript != null && newCarryItem.carryScript.OnStartCarry != null)
        {
            if (!string.IsNullOrEmpty(eventRef_takeFromContainer))
            {
                FMODUnity.RuntimeManager.PlayOneShot(eventRef_takeFromContainer, transform.position);
            }

            newCarryItem.StartCarry(player);
        }

        return newCarryItem;
    }
    protected void SpawnObjectNetworked(GameObject prefab)
    {
        if (localPlayer == null)
            localPlayer = ComponentManager<Network_Player>.Value;

        Message_Container_ObjectIndex msg = new Message_Container_ObjectIndex(Messages.Container_SpawnObject, Network.NetworkIDManager, ObjectIndex, localPlayer.steamID, 0);
        if (Raft_Network.IsHost)
        {
            // The host picks the index, spawns for its own player and sends the filled message to
            // everyone else.
            msg.itemObjectIndex = SaveAndLoad.GetUniqueObjectIndex();
            SpawnObjectLocal(localPlayer, msg.itemObjectIndex);

            Network.RPC(msg, Target.Other, Steamworks.EP2PSend.k_EP2PSendReliable, NetworkChannel.Channel_Game);
        }
        else
        {
            // A client only sends the request to the host and spawns nothing locally here.
            Network.SendP2P(Network.HostID, msg, Steamworks.EP2PSend.k_EP2PSendReliable, NetworkChannel.Channel_Game);
        }
    }
    protected void DestroyItemNetworked(uint objectIndex)
    {
        if (spawnedItems == null)
            return;

        for (int i = 0; i < spawnedItems.Count; i++)
        {
            CarryNetworked item = spawnedItems[i];
            if (item == null)
            {
                // Null entries are removed in the same pass; stepping i back keeps the next
                // element from being skipped after RemoveAt.
                spawnedItems.RemoveAt(i);
                i--;
                continue;
            }

            if (item.ObjectIndex == objectIndex)
            {
                item.OnPreDestroy();
                // Every matching entry is removed from the list before it is destroyed, not just
                // the first match.
                spawnedItems.RemoveAt(i);
                i--;
                Destroy(item.gameObject);
            }
        }


        // Only the host relays. Clients reach this method from the host's message and stop here,
        // so the destroy is not echoed back.
        if (Raft_Network.IsHost)
        {
            Message_Container_ObjectIndex msg = new Message_Container_ObjectIndex(Messages.Container_DestroyObject, Network.NetworkIDManager, ObjectIndex, new CSteamID(0), objectIndex);
            Network.RPC(msg, Target.Other, Steamworks.EP2PSend.k_EP2PSendReliable, NetworkChannel.Channel_Game);
        }
    }

    public override bool Deserialize(Message_NetworkBehaviour msg, CSteamID remoteID)
    {
        switch (msg.Type)
        {
            case Messages.Container_SpawnObject:
                Message_Container_ObjectIndex spawnMessage = msg as Message_Container_ObjectIndex;
                Network_Player player = Network.GetPlayerFromID(spawnMessage.SteamID);

                if (Raft_Network.IsHost)
                {
                    // The host rejects a request whose named player is not the player that sent
                    // it.
                    if (player != Network.GetPlayerFromID(remoteID))
                        return false;

                    // The host overwrites the index the client sent with a fresh unique one before
                    // spawning.
                    spawnMessage.itemObjectIndex = SaveAndLoad.GetUniqueObjectIndex();
                    SpawnObjectLocal(player, spawnMessage.itemObjectIndex);
                }
                else
                {
                    // Clients use the host-assigned index, so the item carries the same object
                    // index on every peer.
                    SpawnObjectLocal(player, spawnMessage.itemObjectIndex);
                }

                return true;
            case Messages.Container_DestroyObject:
                Message_Container_ObjectIndex destroyMessage = msg as Message_Container_ObjectIndex;
                DestroyItemNetworked(destroyMessage.itemObjectIndex);
                return false;
        }

        return base.Deserialize(msg, remoteID);
    }
}
