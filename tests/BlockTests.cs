/*
 * Drives placeable blocks through the in-memory engine: a tic-tac-toe board, a wind turbine, a wet
 * brick, a firework, a wardrobe and signs. Most tests build a scene with Scene, place a copy of a
 * prefab, then act with key presses, with messages injected as the other peer through SendAs, and
 * with time advanced by EngineHost.Frame and Frames. Checks read the prompt text, the messages
 * recorded by Sent(Other), the sounds in RuntimeManager.OneShots, inventory counts and the data
 * from Serialize_Save. Placed blocks sit at z = 2, where the tic-tac-toe test aims the camera
 * before pressing, while prefabs are parked at z = -50.
 */
using System.Linq;
using FMODUnity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The prompt and canvas fields are filled only by Scene, so the wind turbine and sign tests, which
/// skip it, leave them unset.
/// </summary>
public class BlockTests : SceneTest
{
    private Text prompt;
    private CanvasHelper canvas;

    /// <summary>
    /// Equips the local player returned by Network(host) with an inventory, a network manager, a
    /// player and a firework hand, whose rocket prefab the firework test later finds launched. The
    /// other player gets only a network manager. The returned player is the one whose inventory and
    /// position the tests check.
    /// </summary>
    private Network_Player Scene(Steamworks.CSteamID host)
    {
        Network_Player me = Network(host).GetLocalPlayer();
        me.gameObject.AddComponent<PlayerInventory>();
        me.gameObject.AddComponent<PlayerNetworkManager>();
        me.gameObject.AddComponent<Player>();
        me.gameObject.AddComponent<FireworkHand>().Set("rocketPrefab", Make<FireworkRocket>());
        Player(Other).gameObject.AddComponent<PlayerNetworkManager>();
        prompt = Make<Text>();
        canvas = Make<CanvasHelper>("displayTextManager", Make<DisplayTextManager>("text", prompt));
        Make<Camera>();
        return me;
    }

    /// <summary>A prefab with a collider, placed 2 units in front of the camera.</summary>
    private static T Place<T>(T prefab) where T : Block
    {
        // The collider goes on the prefab before placing, so the placed copy can carry one for
        // presses to hit. Parking the prefab at z = -50 keeps its own collider well away from the
        // block at z = 2.
        prefab.gameObject.AddComponent<Collider>();
        prefab.transform.position = new Vector3(0f, 0f, -50f);
        return (T)BlockCreator.PlaceBlock(prefab, new Vector3(0f, 0f, 2f), Quaternion.identity);
    }

    [Fact]
    public void TicTacToeTakesTurnsOnEveryPeerAndRestoresItsBoard()
    {
        Scene(Me);
        Mesh x = new Mesh(), o = new Mesh();
        Block_TicTacToe prefab = Make<Block_TicTacToe>("mesh_X", x, "mesh_O", o, "soundTakePiece", "take", "soundDropPiece", "drop");
        prefab.Set("ticTacToe", prefab.gameObject.AddComponent<TicTacToe>());
        // Nine button children form a 3 by 3 grid one unit apart: square i sits at column i % 3 -
        // 1 and row i / 3 - 1. So square 0 is at (-1, -1), square 4 at the centre and square 8 at
        // (1, 1). Each renderer starts off, and the asserts read the enabled flags and the shared
        // meshes as the board.
        for (int i = 0; i < 9; i++)
        {
            InteractableButton_Networked_TicTacToe button = Child<InteractableButton_Networked_TicTacToe>(prefab);
            button.renderer = button.gameObject.AddComponent<MeshRenderer>();
            button.renderer.enabled = false;
            button.filter = button.gameObject.AddComponent<MeshFilter>();
            button.gameObject.AddComponent<Collider>();
            button.transform.localPosition = new Vector3(i % 3 - 1, i / 3 - 1, 0f);
        }
        prefab.transform.position = new Vector3(0f, 0f, -50f);
        // fresh, at the origin, is never pressed; it only receives the restores at the end, while
        // board at z = 2 takes the presses.
        Block_TicTacToe fresh = BlockCreator.PlaceBlock(prefab, Vector3.zero, Quaternion.identity) as Block_TicTacToe;
        Block_TicTacToe board = BlockCreator.PlaceBlock(prefab, new Vector3(0f, 0f, 2f), Quaternion.identity) as Block_TicTacToe;
        InteractableButton_Networked_TicTacToe[] squares = board.GetComponentsInChildren<InteractableButton_Networked_TicTacToe>();
        // Aims the camera at squares 0 to 6 in turn; square 5, for example, lies at (1, 0, 2) once
        // the board's z = 2 is added.
        for (int i = 0; i < 7; i++)
        {
            Camera.main.transform.LookAt(squares[i].transform.position);
            Press(KeyCode.E);
        }
        // Squares 0 and 1 end with X and O, yet square 6 stays hidden although it was aimed at
        // last.
        Assert.Equal((x, o, false), (squares[0].filter.sharedMesh, squares[1].filter.sharedMesh, squares[6].renderer.enabled));
        Assert.False(board.InteractWithButton(9) || board.InteractWithButton(-1));
        Raft_Network network = ComponentManager<Raft_Network>.Value;
        // A press on square 5 arriving from Other. Afterward square 5 is hidden again, the last
        // sound is take rather than drop, and index 5 appears a second time among the messages to
        // Other.
        SendAs(Other, network, new Message_TicTacToe(Messages.TicTacToe_Interact, network.NetworkIDManager, board.GetComponent<TicTacToe>().ObjectIndex, 5));
        EngineHost.Frame(0.1f);
        Assert.False(squares[5].renderer.enabled);
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 5 }, Sent(Other).Cast<Message_TicTacToe>().Select(m => m.buttonIndex));
        Assert.Equal(new[] { "drop", "drop", "drop", "drop", "drop", "drop", "take" }, RuntimeManager.OneShots.Select(s => s.path));

        // The first restore uses three-element all-false arrays and must leave every renderer off.
        // The second restore, from board's save, must reproduce its enabled flags and the X, O, X,
        // O, X meshes on the first five filters.
        RGD_Block_TicTacToe save = (RGD_Block_TicTacToe)board.Serialize_Save();
        fresh.RestoreRGD(new RGD_Block_TicTacToe(RGDType.Block_TicTacToe, fresh) { enabled = new bool[3], meshType = new bool[3] });
        Assert.Equal(0, fresh.GetComponentsInChildren<MeshRenderer>().Count(r => r.enabled));
        fresh.RestoreRGD(save);
        Assert.Equal(save.enabled, fresh.GetComponentsInChildren<MeshRenderer>().Select(r => r.enabled));
        Assert.Equal(new[] { x, o, x, o, x }, fresh.GetComponentsInChildren<MeshFilter>().Take(5).Select(f => f.sharedMesh));
    }

    [Fact]
    public void WindTurbineSavesItsState()
    {
        // ObjectIndex 4 and turbineOn true must reach both the save and the creation data, with
        // the type Block_WindTurbine.
        WindTurbine turbine = Make<WindTurbine>("turbineOn", true);
        Block_Windturbine block = Make<Block_Windturbine>("windturbine", turbine, "ObjectIndex", 4U);
        Assert.True(((RGD_Block_WindTurbine)block.Serialize_Save()).turbineOn);
        Assert.Equal((RGDType.Block_WindTurbine, 4U, true), (block.GetBlockCreationData().type, block.GetBlockCreationData().objectIndex, ((RGD_Block_WindTurbine)block.GetBlockCreationData()).turbineOn));
    }

    private Brick_Wet BrickPrefab(Mesh dry)
    {
        // Drying takes 1 second, and the pickup cost pairs the item from Item(5, "Clay") with 2,
        // which the tests read back as 2 Clay.
        Brick_Wet brick = Make<Brick_Wet>("dryMesh", dry, "dryTimeSeconds", 1f, "pickup", new Cost(Item(5, "Clay"), 2));
        return brick.Set("filter", Child<MeshFilter>(brick));
    }

    [Fact]
    public void WetBrickDriesOnTheHostAndIsPickedUp()
    {
        Network_Player me = Scene(Me);
        Mesh dry = new Mesh();
        Brick_Wet prefab = BrickPrefab(dry);
        // The unplaced prefab stays incomplete after 2 seconds, twice the dry time.
        EngineHost.Frames(2f);
        Assert.False(prefab.Complete);
        Brick_Wet brick = Place(prefab);
        // Halfway through the 1 second dry time the save timer reads 0.5 and no prompt shows yet.
        EngineHost.Frames(0.5f);
        Assert.Equal(0.5f, ((RGD_Brick)brick.Serialize_Save()).timer, 3);
        Assert.Equal("", prompt.text);
        // Another 0.6 seconds makes 1.1, past the dry time. The dry mesh appears, the pickup
        // prompt shows, and one Message_Brick naming this brick goes to Other.
        EngineHost.Frames(0.6f);
        Assert.Same(dry, brick.GetComponentInChildren<MeshFilter>().sharedMesh);
        Assert.Equal("Pick up Clay [E]", prompt.text);
        Assert.Equal(brick.ObjectIndex, ((Message_Brick)Sent(Other).Single()).brickObjectIndex);
        Press(KeyCode.E);
        // The comparison uses the engine's rule that a destroyed object equals null;
        // brick.ObjectIndex is still read from the destroyed object below.
        Assert.True(brick == null);
        Assert.Equal(2, me.Inventory.GetItemCount("Clay"));
        Assert.Equal(Messages.Brick_Pickup, Sent(Other).Last().Type);
        // Other echoes the pickup back, and no second Brick_Pickup goes out to Other.
        SendAs(Other, ComponentManager<Raft_Network>.Value, new Message_Brick(Messages.Brick_Pickup, ComponentManager<Raft_Network>.Value.GetPlayerFromID(Other).PlayerNetworkManager, brick.ObjectIndex));
        EngineHost.Frame(0.1f);
        Assert.Single(Sent(Other), m => m.Type == Messages.Brick_Pickup);
    }

    [Fact]
    public void ClientBrickWaitsForTheHost()
    {
        Network_Player me = Scene(Other);
        Raft_Network network = ComponentManager<Raft_Network>.Value;
        Brick_Wet brick = Place(BrickPrefab(new Mesh()));
        // With Other as host the brick stays incomplete after 2 seconds, until Other's
        // Brick_Complete arrives.
        EngineHost.Frames(2f);
        Assert.False(brick.Complete);
        SendAs(Other, network, new Message_Brick(Messages.Brick_Complete, network.GetPlayerFromID(Other).PlayerNetworkManager, brick.ObjectIndex));
        EngineHost.Frame(0.1f);
        Assert.True(brick.Complete);
        // The press leaves the brick in place and adds no Clay at once; it only sends Brick_Pickup
        // to Other.
        Press(KeyCode.E);
        Assert.True(brick != null);
        Assert.Equal(0, me.Inventory.GetItemCount("Clay"));
        Assert.Equal(Messages.Brick_Pickup, Sent(Other).Last().Type);
        // The pickup comes back twice, yet the count ends at 2 Clay, not 4, and the prompt clears.
        SendAs(Other, network, Sent(Other).Last());
        SendAs(Other, network, Sent(Other).Last());
        EngineHost.Frames(0.2f);
        Assert.Equal((2, ""), (me.Inventory.GetItemCount("Clay"), prompt.text));
    }

    /// <summary>
    /// Runs once with the fuse lit by a local E press and once by a FireworkBlock_LightFuse message
    /// from Other; all later asserts are shared by both runs.
    /// </summary>
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void FireworkLightsOnceLaunchesAndGoes(bool clientPress)
    {
        Scene(Me);
        GameObject model = new GameObject();
        StudioEventEmitter emitter = Make<StudioEventEmitter>();
        Block_Firework prefab = Make<Block_Firework>("fuseTime", 1f, "fireworkModel", model, "emitter_fuse", emitter);
        // Parenting without keeping world position leaves the model's local position unchanged
        // under the prefab.
        model.transform.SetParent(prefab.transform, false);
        prefab.Set("fuseParticle", Child<ParticleSystem>(prefab));
        Block_Firework firework = Place(prefab);
        SO_ColorValue red = ScriptableObject.CreateInstance<SO_ColorValue>(), blue = ScriptableObject.CreateInstance<SO_ColorValue>();
        red.uniqueColorIndex = 7;
        // The pattern numbers given are 1 and 2, yet HasColor with 0, 0 must hold and
        // currentColorB must be red. Red's uniqueColorIndex 7 is what the rocket carries later.
        firework.SetInstanceColorAndPattern(red, blue, 1, 2);
        Assert.True(firework.HasColor(red, blue, 0, 0));
        Assert.Same(red, firework.currentColorB);
        EngineHost.Frame(0.1f);
        Assert.Equal("Launch firework [E]", prompt.text);
        Raft_Network network = ComponentManager<Raft_Network>.Value;
        if (clientPress)
        {
            SendAs(Other, network, new Message_NetworkBehaviour_ID(Messages.FireworkBlock_LightFuse, network.NetworkIDManager, firework.ObjectIndex));
            EngineHost.Frame(0.1f);
        }
        else
        {
            Press(KeyCode.E);
        }
        Assert.True(firework.GetComponentInChildren<ParticleSystem>().isPlaying);
        Assert.Equal(new[] { "PlaySafe" }, emitter.Calls);
        Assert.Equal("", prompt.text);
        // Once the fuse burns, a second E press and a direct LightFuse call both fail, and the
        // empty prompt offers no relaunch.
        Press(KeyCode.E);
        Assert.False(firework.LightFuse());
        // After the 1 second fuse, the newest rocket has colour index 7 and starts at the block's
        // position (0, 0, 2), and exactly two messages have reached Other.
        EngineHost.Frames(1f);
        FireworkRocket rocket = Object.FindObjectsOfType<FireworkRocket>().Last();
        Assert.Equal((7, new Vector3(0f, 0f, 2f)), (rocket.colorIndex, rocket.transform.position));
        Assert.Equal(new[] { Messages.FireworkBlock_LightFuse, Messages.FireworkHand_Launch }, Sent(Other).Select(m => m.Type));
        // Five more seconds remove the block and send BlockCreator_RemoveBlock.
        EngineHost.Frames(5f);
        Assert.True(firework == null);
        Assert.Equal(Messages.BlockCreator_RemoveBlock, Sent(Other).Last().Type);
    }

    [Fact]
    public void WardrobeOpensAndClosesWithTheHost()
    {
        Network_Player me = Scene(Other);
        Block_Wardrobe prefab = Make<Block_Wardrobe>();
        prefab.Set("placeableWardrobe", Child<Placeable_Wardrobe>(prefab).Set("ObjectIndex", 77U));
        Place(prefab);
        // While the trading post menu is open, the press sends nothing.
        canvas.OpenMenuCloseOther(MenuType.TradingPost);
        Press(KeyCode.E);
        canvas.CloseMenu(MenuType.TradingPost);
        // At z = 9 the player is 7 units from the wardrobe at z = 2; the empty check below covers
        // both this press and the one during the menu.
        me.transform.position = new Vector3(0f, 0f, 9f);
        Press(KeyCode.E);
        Assert.Empty(Sent(Other));
        // Back at the origin, the press opens the wardrobe menu and sends one Wardrobe_Open
        // carrying the child's ObjectIndex 77, not the block's, and the SteamID Me.
        me.transform.position = Vector3.zero;
        Press(KeyCode.E);
        Assert.Equal(MenuType.Wardrobe, CanvasHelper.ActiveMenu);
        Message_NetworkBehaviour_ID_SteamID open = (Message_NetworkBehaviour_ID_SteamID)Sent(Other).Single();
        Assert.Equal((Messages.Wardrobe_Open, 77U, Me), (open.Type, open.ObjectIndex, open.SteamID));
        EngineHost.Frame(0.1f);
        Press(KeyCode.Escape);
        Assert.Equal(MenuType.None, CanvasHelper.ActiveMenu);
        Assert.Equal(Messages.Wardrobe_Close, Sent(Other).Last().Type);
    }

    [Fact]
    public void SignMessageSkipsEmptySignsAndRestoresByIndex()
    {
        // Signs get ObjectIndex 1, 2 and 3; sign 2 keeps no text, so the message holds only two
        // entries.
        TextWriterObject[] signs = new[] { "a", "", "c" }.Select((text, i) => Make<TextWriterObject>("ObjectIndex", (uint)i + 1)).ToArray();
        signs[0].SetText("a", false);
        signs[2].SetText("c", false);
        Message_Sign_Create message = new Message_Sign_Create(Messages.Sign_Create, Make<NetworkIDManager>(), signs);
        Assert.Equal(2, message.rgdsigns.Length);
        // Receivers come in reverse index order, so texts land by ObjectIndex rather than by
        // position: index 3 gets c, index 2 nothing, index 1 a.
        TextWriterObject[] received = new uint[] { 3, 2, 1 }.Select(i => Make<TextWriterObject>("ObjectIndex", i)).ToArray();
        message.RestoreSigns(received);
        Assert.Equal(new[] { "c", "", "a" }, received.Select(s => s.GetText()));
    }
}
