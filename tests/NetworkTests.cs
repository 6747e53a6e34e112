using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class NetworkTests : SceneTest
{
    private Text prompt;

    /// <summary>
    /// Returns the container and keeps the prompt text field for the pickup prompt checks.
    /// </summary>
    private Container Scene(Raft_Network network, int maxItems = 5)
    {
        prompt = Make<Text>();
        Make<CanvasHelper>("displayTextManager", Make<DisplayTextManager>("text", prompt));
        Make<Camera>();
        network.GetLocalPlayer().gameObject.AddComponent<Player>();
        CarryNetworked prefab = Make<CarryNetworked>();
        prefab.carryScript = prefab.gameObject.AddComponent<Carryable>();
        // Items appear at (0,0,1) and the container sits at (0,0,2), in front of the camera at the
        // origin.
        Container container = Make<Container>("objectToSpawn", prefab, "spawnLocation", At(0, 0, 1), "maxItems", maxItems, "ObjectIndex", 50U, "eventRef_takeFromContainer", "event:/take");
        container.gameObject.AddComponent<Collider>();
        container.transform.position = new Vector3(0f, 0f, 2f);
        EngineHost.Frame(0.1f);
        return container;
    }

    [Fact]
    public void HostHandsOutItemsAndTellsTheOthers()
    {
        Raft_Network network = Network(Me);
        Network_Player me = network.GetLocalPlayer(), other = Player(Other);
        Container container = Scene(network, 2);
        Assert.Equal("Pick up [E]", prompt.text);
        Press(KeyCode.E);
        CarryNetworked first = container.spawnedItems.Single();
        Assert.True(me.CarryingComponent.IsCarrying);
        Assert.Equal(new Vector3(0f, 0f, 1f), first.transform.position);
        Message_Container_ObjectIndex spawned = (Message_Container_ObjectIndex)Sent(Other).Single();
        // The spawn message carries the container's index, 50, and the new item's own index.
        Assert.Equal((Messages.Container_SpawnObject, 50U, first.ObjectIndex), (spawned.Type, spawned.ObjectIndex, spawned.itemObjectIndex));
        Assert.Equal("event:/take", FMODUnity.RuntimeManager.OneShots.Single().path);

        Camera.main.transform.LookAt(new Vector3(0f, 5f, 0f));
        EngineHost.Frame(0.1f);
        Camera.main.transform.LookAt(container.transform.position);
        EngineHost.Frame(0.1f);
        // While the player is still carrying, looking away and back leaves the prompt empty.
        Assert.Equal("", prompt.text);

        me.CarryingComponent.StopCarry();
        Press(KeyCode.E);
        me.CarryingComponent.StopCarry();
        Press(KeyCode.E);
        // A third pickup with a cap of 2 destroys the oldest item, so the count stays at 2.
        Assert.True(first == null);
        Assert.Equal(2, container.spawnedItems.Count);
        Message_Container_ObjectIndex destroyed = (Message_Container_ObjectIndex)Sent(Other).Single(m => m.Type == Messages.Container_DestroyObject);
        Assert.Equal(first.ObjectIndex, destroyed.itemObjectIndex);

        // Clearing the packet record means that later Sent checks see only the messages that
        // follow.
        Steamworks.SteamNetworking.Packets.Clear();
        SendAs(Other, network, new Message_Container_ObjectIndex(Messages.Container_SpawnObject, network.NetworkIDManager, 50U, Me, 0U));
        EngineHost.Frame(0.1f);
        // A spawn request from Other that names Me as the carrier is ignored.
        Assert.Equal(2, container.spawnedItems.Count);
        SendAs(Other, network, new Message_Container_ObjectIndex(Messages.Container_SpawnObject, network.NetworkIDManager, 50U, Other, 0U));
        EngineHost.Frame(0.1f);
        Assert.True(other.CarryingComponent.IsCarrying);
        // A valid request from Other gives the new item to that player and reports its index to
        // the others.
        Assert.Equal(container.spawnedItems.Last().ObjectIndex, Sent(Other).OfType<Message_Container_ObjectIndex>().Last(m => m.Type == Messages.Container_SpawnObject).itemObjectIndex);
    }

    [Fact]
    public void ClientAsksTheHostToSpawn()
    {
        Raft_Network network = Network(Other);
        Container container = Scene(network);
        Press(KeyCode.E);
        // A client spawns nothing itself. Its only non-ping message is the Container_SpawnObject
        // request carrying Me.
        Assert.Empty(container.spawnedItems);
        Message_Container_ObjectIndex request = (Message_Container_ObjectIndex)Sent(Other).Single(m => m.Type != Messages.Ping);
        Assert.Equal((Messages.Container_SpawnObject, Me), (request.Type, request.SteamID));
    }

    [Fact]
    public void GraphyStepsThroughPanelsAndShowsTheNetwork()
    {
        Raft_Network network = Network(Other);
        GameObject[] panels = { new GameObject(), new GameObject() };
        GameObject background = new GameObject();
        Text ping = Make<Text>(), sent = Make<Text>();
        Make<GraphyRaftManager>("panelsToToggle", panels, "backgroundImage", background, "text_Ping", ping, "text_NetworkSent", sent);
        CanvasHelper canvas = Make<CanvasHelper>();
        EngineHost.Frame(0.1f);
        Assert.False(panels[0].activeSelf || panels[1].activeSelf);
        for (int i = 0; i < 12; i++)
        {
            // Twelve reliable sends make sure that the kilobytes-per-second reading comes out
            // above zero.
            network.SendP2P(Other, new Message_Brick(Messages.Brick_Complete, network.NetworkIDManager, 1U), Steamworks.EP2PSend.k_EP2PSendReliable, NetworkChannel.Channel_Game);
        }
        EngineHost.Frames(1f);
        Message_Ping pingMessage = (Message_Ping)Sent(Other).Single(m => m.Type == Messages.Ping);
        SendAs(Other, network, new Message_Ping(Messages.Pong, pingMessage.sentTime));
        EngineHost.Frames(0.3f);
        EngineHost.Press(KeyCode.F3);
        EngineHost.Frame(0.1f);
        Assert.Equal((true, false, true), (panels[0].activeSelf, panels[1].activeSelf, background.activeSelf));
        // The reply to the recorded ping gives a displayed ping of "200.0".
        Assert.Equal("200.0", ping.text);
        Assert.True(network.TotalKiloBytesSentPerSecond > 0);
        Assert.Equal(network.TotalKiloBytesSentPerSecond.ToString(), sent.text);

        canvas.OpenMenuCloseOther(MenuType.TradingPost);
        EngineHost.Press(KeyCode.F3);
        EngineHost.Frame(0.1f);
        // With the trading post open, F3 does not step to the second panel.
        Assert.False(panels[1].activeSelf);
        canvas.CloseMenu(MenuType.TradingPost);
        Raft_Network.InMenuScene = true;
        EngineHost.Press(KeyCode.F3);
        EngineHost.Frame(0.1f);
        // Inside the menu scene, F3 is ignored as well.
        Assert.False(panels[1].activeSelf);
        Raft_Network.InMenuScene = false;
        EngineHost.Press(KeyCode.F3);
        EngineHost.Frame(0.1f);
        EngineHost.Press(KeyCode.F3);
        EngineHost.Frame(0.1f);
        // Two more presses step to the second panel and then past the last one, which hides the
        // overlay and its background.
        Assert.False(panels[0].activeSelf || background.activeSelf);
    }

    [Fact]
    public void MessagesArriveWithTheirFields()
    {
        Raft_Network network = Network(Me);
        SO_Weather storm = ScriptableObject.CreateInstance<SO_Weather>();
        storm.uniqueWeatherType = UniqueWeatherType.Storm;
        Weather weather = Make<Weather>("so_weather", storm);
        network.SendP2P(Other, new Message_WeatherManager_SetWeather(Messages.WeatherManager_SetWeather, network.NetworkIDManager, weather, true), Steamworks.EP2PSend.k_EP2PSendReliable, NetworkChannel.Channel_Game);
        Message_WeatherManager_SetWeather setWeather = (Message_WeatherManager_SetWeather)Sent(Other).Single();
        // The weather message stores the weather type as its int value, along with the instant
        // flag.
        Assert.Equal(((int)UniqueWeatherType.Storm, true), (setWeather.weatherIndex, setWeather.instant));
        Assert.True(setWeather.IsFor(network.NetworkIDManager));
    }
}
