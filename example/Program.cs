// The start: does the engine's part for one small scene, as a host with one other player, and prints
// what the game shows at each step.
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Steamworks;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Objects start inactive, so components added to them do not run Awake until their fields are
    /// filled and SetActive(true) is called.
    /// </summary>
    private static GameObject Inactive(string name, Vector3 position)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.SetActive(false);
        gameObject.transform.position = position;
        return gameObject;
    }

    /// <summary>
    /// The key is held through one 0.1 s frame before release, so that frame sees it pressed.
    /// </summary>
    private static void Press(KeyCode key)
    {
        EngineHost.Press(key);
        EngineHost.Frame(0.1f);
        EngineHost.Release(key);
    }

    public static void Main()
    {
        // The signed-in ID, 1001, is the local player and is also set as the host ID below.
        CSteamID me = new CSteamID(1001UL), friend = new CSteamID(1002UL);
        SteamUser.SignedInUser = me;

        // The network manager wakes only after its ID manager and host ID are set.
        GameObject manager = Inactive("Network", Vector3.zero);
        Raft_Network network = manager.AddComponent<Raft_Network>();
        network.NetworkIDManager = manager.AddComponent<NetworkIDManager>();
        network.HostID = me;
        manager.AddComponent<SaveAndLoad>();
        manager.SetActive(true);

        Text prompt = new GameObject("Prompt").AddComponent<Text>();
        GameObject canvasObject = Inactive("Canvas", Vector3.zero);
        // Both canvas components wake together once the canvas goes active, with the prompt text
        // already set on the display manager.
        canvasObject.AddComponent<CanvasHelper>().displayTextManager = canvasObject.AddComponent<DisplayTextManager>().Set("text", prompt);
        canvasObject.SetActive(true);

        Network_Player player = null;
        // One player is made for each ID. The variable ends on the friend's player, so the local
        // player is looked up afterwards.
        foreach (CSteamID id in new[] { me, friend })
        {
            GameObject playerObject = Inactive("Player " + id, Vector3.zero);
            player = playerObject.AddComponent<Network_Player>();
            player.steamID = id;
            playerObject.AddComponent<PlayerInventory>();
            playerObject.AddComponent<PlayerNetworkManager>();
            playerObject.AddComponent<CarryingComponent>();
            playerObject.SetActive(true);
        }
        player = network.GetLocalPlayer();
        // Only the local player gets the Player component.
        player.gameObject.AddComponent<Player>();
        Camera camera = new GameObject("Camera").AddComponent<Camera>();

        Item_Base clay = ScriptableObject.CreateInstance<Item_Base>();
        // Both names are "Clay", the name the inventory count is read under after the pickup.
        clay.UniqueName = clay.settings_Inventory.DisplayName = "Clay";
        // The prefab sits at y = -50, apart from the copy placed at (0, 0, 2).
        GameObject brickPrefab = Inactive("Wet brick", new Vector3(0f, -50f, 0f));
        // Drying is set to 3 s, and picking up the brick gives one clay.
        Brick_Wet brickBlock = brickPrefab.AddComponent<Brick_Wet>().Set("dryTimeSeconds", 3f).Set("filter", brickPrefab.AddComponent<MeshFilter>()).Set("dryMesh", new Mesh());
        brickBlock.pickup = new Cost(clay, 1);
        brickPrefab.AddComponent<Collider>();
        brickPrefab.SetActive(true);

        GameObject tankObject = Inactive("Tank", new Vector3(5f, 0f, 0f));
        Tank tank = tankObject.AddComponent<Tank>();
        Transform needle = new GameObject("Needle").transform;
        tankObject.AddComponent<Tank_Gauge>().Set("connectedTank", tank).Set("fuelGaugeMeter", needle).Set("pointerMaxAngle", 0f);
        tankObject.SetActive(true);

        GameObject itemPrefab = Inactive("Crate", new Vector3(0f, -60f, 0f));
        itemPrefab.AddComponent<CarryNetworked>().carryScript = itemPrefab.AddComponent<Carryable>();
        itemPrefab.SetActive(true);
        GameObject containerObject = Inactive("Container", new Vector3(-2f, 0f, 0f));
        containerObject.AddComponent<Container>().Set("objectToSpawn", itemPrefab.GetComponent<CarryNetworked>()).Set("spawnLocation", containerObject.transform).Set("ObjectIndex", 500U);
        containerObject.AddComponent<Collider>();
        containerObject.SetActive(true);

        EngineHost.Frame(0.1f);
        // Placing gives the copy a new object index and registers it before its placement
        // finishes.
        Brick_Wet brick = (Brick_Wet)BlockCreator.PlaceBlock(brickBlock, new Vector3(0f, 0f, 2f), Quaternion.identity);
        Console.WriteLine("Placed a wet brick 2 m ahead; it dries in 3 s on the host.");
        camera.transform.LookAt(brick.transform.position);
        // 1 s is before the 3 s drying time; 2.5 s more brings the total to 3.5 s, past it.
        EngineHost.Frames(1f);
        Console.WriteLine("After 1 s:   dry = {0}, prompt = \"{1}\"", brick.Complete, prompt.text);
        EngineHost.Frames(2.5f);
        Console.WriteLine("After 3.5 s: dry = {0}, prompt = \"{1}\"", brick.Complete, prompt.text);
        // Unity's == null is true for a destroyed object, so the printed check shows whether the
        // pickup removed the brick.
        Press(KeyCode.E);
        Console.WriteLine("Interact:   clay in inventory = {0}, brick gone = {1}", player.Inventory.GetItemCount("Clay"), brick == null);

        tank.ModifyTank(50f, true);
        EngineHost.Frames(3f);
        Console.WriteLine("Poured 50 of 100 into the tank: gauge needle at {0:F1} degrees", needle.localEulerAngles.z);

        // After the camera turns to the container at (-2, 0, 0), one frame passes before the
        // prompt is read.
        camera.transform.LookAt(containerObject.transform.position);
        EngineHost.Frame(0.1f);
        Console.WriteLine("Looking at the container: prompt = \"{0}\"", prompt.text);
        Press(KeyCode.E);
        Console.WriteLine("Interact:   carrying = {0}", player.CarryingComponent.IsCarrying);

        Console.WriteLine("Packets sent to the other player:");
        // Each packet queued for the other peer is read back. Its payload is a
        // BinaryFormatter-serialized Message, so the type, target and size can be printed.
        foreach (P2PPacket packet in SteamNetworking.Packets)
        {
            Message message = (Message)new BinaryFormatter().Deserialize(new MemoryStream(packet.data));
            Console.WriteLine("  {0} to {1}, {2} bytes", message.Type, packet.to, packet.data.Length);
        }
    }
}
