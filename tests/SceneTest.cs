using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Steamworks;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts in an empty scene, signed in as Me; objects are made the way a scene loads them.
/// </summary>
public abstract class SceneTest
{
    protected static readonly CSteamID Me = new CSteamID(100UL), Other = new CSteamID(200UL);

    protected SceneTest()
    {
        EngineHost.LoadEmptyScene();
        FMODUnity.RuntimeManager.OneShots.Clear();
        SteamNetworking.Packets.Clear();
        SteamUserStats.Achievements.Clear();
        SteamUser.SignedInUser = Me;
        Raft_Network.InMenuScene = false;
        ChatTextFieldController.IsChatWindowSelected = false;
        Cheat.AllowCheats = false;
        GameModeValueManager.CurrentGameModeValue = new GameModeValue();
    }

    protected static Item_Base Item(int index, string name)
    {
        Item_Base item = ScriptableObject.CreateInstance<Item_Base>();
        item.UniqueIndex = index;
        item.UniqueName = name;
        item.settings_Inventory.DisplayName = name;
        return item;
    }

    /// <summary>A new object with T whose fields (name, value pairs) are set before it wakes.</summary>
    protected static T Make<T>(params object[] fields) where T : Component
    {
        GameObject gameObject = new GameObject(typeof(T).Name);
        gameObject.SetActive(false);
        T component = gameObject.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
        {
            component.Set((string)fields[i], fields[i + 1]);
        }
        gameObject.SetActive(true);
        return component;
    }

    /// <summary>A new object with T, under the parent.</summary>
    protected static T Child<T>(Component parent) where T : Component
    {
        T child = new GameObject().AddComponent<T>();
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    /// <summary>The key is down for one frame, then let go.</summary>
    protected static void Press(KeyCode key)
    {
        EngineHost.Press(key);
        EngineHost.Frame(0.1f);
        EngineHost.Release(key);
    }

    protected static Transform At(float x, float y, float z)
    {
        Transform transform = new GameObject().transform;
        transform.position = new Vector3(x, y, z);
        return transform;
    }

    /// <summary>The network, hosted by the given player, with me as a player in it.</summary>
    protected static Raft_Network Network(CSteamID host)
    {
        NetworkIDManager idManager = Make<NetworkIDManager>();
        Raft_Network network = Make<Raft_Network>("NetworkIDManager", idManager, "HostID", host);
        Player(Me);
        return network;
    }

    protected static Network_Player Player(CSteamID id)
    {
        Network_Player player = Make<Network_Player>("steamID", id);
        player.gameObject.AddComponent<CarryingComponent>();
        return player;
    }

    /// <summary>The messages on the Steam stand-in addressed to a peer.</summary>
    protected static List<Message> Sent(CSteamID to)
    {
        return SteamNetworking.Packets.Where(p => p.to == to).Select(p => (Message)new BinaryFormatter().Deserialize(new MemoryStream(p.data))).ToList();
    }

    /// <summary>Sends as another peer, as its packet would arrive here.</summary>
    protected static void SendAs(CSteamID from, Raft_Network network, Message message)
    {
        SteamUser.SignedInUser = from;
        network.SendP2P(Me, message, EP2PSend.k_EP2PSendReliable, NetworkChannel.Channel_Game);
        SteamUser.SignedInUser = Me;
    }
}
