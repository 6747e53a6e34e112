/*
 * Drives the trading post menu from start to finish. Scene builds the UI with its fields wired,
 * one sellable (a plank for 3 coins and 8 reputation), three buyable entries and two planks in the
 * local inventory, then opens the menu with E. The host test buys, sells and answers peer
 * messages, checking items, stock, reputation and what is sent to Other. The client test checks
 * that a purchase lands only when the host's message comes back and that reputation sent by the
 * host sets the client's tier.
 */
using System.Linq;
using Steamworks;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class TradingPostTests : SceneTest
{
    private readonly Item_Base plank = Item(1, "Plank"), coin = Item(2, "Coin"), hook = Item(3, "Hook"), net = Item(4, "Net");
    private TradingPostUI ui;
    private TradingPost post;
    private PlayerInventory inventory;
    private Transform[] buy;
    private Transform sell;
    private TabButton buyTab, sellTab;
    private Text inStock, tierTitle;
    private Button purchase, sellButton, close;
    private Slider slider;

    /// <summary>
    /// Gives a cost widget an image child and a text child, and the sell entry's amount is read
    /// from the last Text.
    /// </summary>
    private static UI_Cost Cost(UI_Cost cost)
    {
        return cost.Set("itemImage", Child<Image>(cost)).Set("amountText", Child<Text>(cost));
    }

    private void Scene(CSteamID host)
    {
        // The local player gets the inventory and a Player, and Other joins as a second player so
        // that messages addressed to it show up in Sent(Other).
        inventory = Network(host).GetLocalPlayer().gameObject.AddComponent<PlayerInventory>();
        inventory.gameObject.AddComponent<Player>();
        Player(Other);
        Make<Camera>();
        Make<CanvasHelper>();
        TabGroup tabs = Make<TabGroup>();
        buyTab = Child<TabButton>(tabs);
        sellTab = Child<TabButton>(tabs);
        sellTab.tabIndex = 1;
        // The buy entries are expected to split by tier: the two base-tier items go in the first
        // parent and the Tier2 plank in the second.
        buy = new[] { At(0, 0, 0), At(0, 0, 0), At(0, 0, 0) };
        sell = At(0, 0, 0);
        UI_Cost_Interactable entry = (UI_Cost_Interactable)Cost(Make<UI_Cost_Interactable>());
        entry.backgroundButton = Child<Button>(entry);
        // With reputation limits of 10 and 30, 16 reputation reads as Tier 2 with the slider at
        // 16/30, and 30 reaches Tier 3.
        TierUnlock tier2 = new TierUnlock { text = Make<Text>(), lockImage = Make<Image>(), limit = 10 }, tier3 = new TierUnlock { text = Make<Text>(), lockImage = Make<Image>(), limit = 30 };
        ui = Make<TradingPostUI>("leftPanelPrefab", entry, "buyContentParent", buy, "sellContentParent", sell, "rightPanel", new GameObject(), "rightPanelInfoCostUI", Cost(Make<UI_Cost>()),
            "buyAndSellTabgroup", tabs, "reputationSlider", slider = Make<Slider>(), "reputationSliderText", Make<Text>(), "reputationSliderTitle", tierTitle = Make<Text>(), "tier2", tier2, "tier3", tier3,
            "buySection", new GameObject(), "text_inStock", inStock = Make<Text>(), "rightPanelRequiredCostsUI", new[] { Cost(Make<UI_Cost>()) }, "button_purchase", purchase = Make<Button>(),
            "sellSection", new GameObject(), "reputationUICost", Cost(Make<UI_Cost>()), "sellRewardUICost", Cost(Make<UI_Cost>()), "button_sell", sellButton = Make<Button>(), "uiClickedSound", "click");
        purchase.onClick.AddListener(ui.Button_Buy);
        sellButton.onClick.AddListener(ui.Button_Sell);
        (close = Make<Button>()).onClick.AddListener(ui.Button_Close);
        SO_TradingPost_Sellable sellable = ScriptableObject.CreateInstance<SO_TradingPost_Sellable>();
        sellable.sellableItem = plank;
        sellable.reward = new Cost(coin, 3);
        sellable.reputationReward = 8;
        // ObjectIndex 60 is the id that every hand-made Message_TradingPost targets.
        post = Make<TradingPost>("ObjectIndex", 60U, "sellableItems", new[] { sellable }, "eventRef_sell", "sell", "eventRef_tierUp", "tierUp");
        // The collider and a position 2 units along z from the camera at the origin put the post
        // in front of the camera before E is pressed.
        post.gameObject.AddComponent<Collider>();
        post.transform.position = new Vector3(0f, 0f, 2f);
        // The hook costs 5 coins with 2 in stock, the net is free but out of stock, and the plank
        // is free but locked behind Tier2, so only the hook entry starts clickable.
        post.buyableItems.Add(new SO_TradingPost_Buyable.Instance { reward = new Cost(hook, 1), cost = new[] { new Cost(coin, 5) }, stock = 2 });
        post.buyableItems.Add(new SO_TradingPost_Buyable.Instance { reward = new Cost(net, 1), cost = new Cost[0], stock = 0 });
        post.buyableItems.Add(new SO_TradingPost_Buyable.Instance { reward = new Cost(plank, 1), cost = new Cost[0], stock = 1, tier = TradingPost.Tier.Tier2 });
        inventory.AddItem("Plank", 2);
        EngineHost.Frame(0.1f);
        // E is held down, not released, and one more frame runs before the menu is expected to be
        // open.
        EngineHost.Press(KeyCode.E);
        EngineHost.Frame(0.1f);
    }

    private static void Click(Component target)
    {
        EngineHost.Pointer(target.gameObject, EventTriggerType.PointerClick);
    }

    [Fact]
    public void HostBuysAndSellsAtThePost()
    {
        Scene(Me);
        Assert.Equal(MenuType.TradingPost, CanvasHelper.ActiveMenu);
        Assert.Equal((2, 1), (buy[0].childCount, buy[1].childCount));
        Assert.Equal(new[] { true, false, false }, buy.SelectMany(b => b.GetComponentsInChildren<UI_Cost_Interactable>()).Select(e => e.backgroundButton.interactable));
        Assert.Equal("2", sell.GetComponentInChildren<UI_Cost>().GetComponentsInChildren<Text>().Last().text);

        Click(buyTab);
        Click(buy[0].GetChild(0));
        Assert.Equal(("In stock: 2", false), (inStock.text, purchase.interactable));
        // With no coins the purchase button is not interactable, so this click buys nothing.
        Click(purchase);
        inventory.AddItem("Coin", 5);
        ui.RefreshUI();
        Assert.True(purchase.interactable);
        Click(purchase);
        Assert.Equal((0, 1, 1), (inventory.GetItemCount("Coin"), inventory.GetItemCount("Hook"), post.buyableItems[0].stock));
        Message_TradingPost bought = (Message_TradingPost)Sent(Other).Single();
        Assert.Equal("click", FMODUnity.RuntimeManager.OneShots.Last().path);
        Assert.Equal((Messages.TradingPost_Purchase, 3, Me), (bought.Type, bought.value, bought.SteamID));
        // When the host applies a peer's purchase, stock drops to 0 without giving the local
        // player a hook, and a second message is relayed to Other.
        SendAs(Other, ComponentManager<Raft_Network>.Value, new Message_TradingPost(Messages.TradingPost_Purchase, ComponentManager<Raft_Network>.Value.NetworkIDManager, 60U, Other.m_SteamID, 3));
        EngineHost.Frame(0.1f);
        Assert.Equal((1, 0, 2), (inventory.GetItemCount("Hook"), post.buyableItems[0].stock, Sent(Other).Count));
        ui.RefreshUI();
        Assert.Equal(("Out of stock", false), (inStock.text, purchase.interactable));

        Click(sellTab);
        Click(sell.GetChild(0));
        // Two sales take planks from 2 to 0, coins from 0 to 2 × 3 = 6 and reputation to 2 × 8 =
        // 16, which passes the limit of 10 and unlocks tier 2.
        Click(sellButton);
        Click(sellButton);
        Assert.Equal((0, 6, 16), (inventory.GetItemCount("Plank"), inventory.GetItemCount("Coin"), ui.CurrentReputation));
        Assert.Equal(new[] { "ach_tier2Trader" }, SteamUserStats.Achievements);
        Assert.Contains("tierUp", FMODUnity.RuntimeManager.OneShots.Select(s => s.path));
        Assert.Equal(("Tier 2", 16f / 30f), (tierTitle.text, slider.value));
        Assert.Equal(16, ((Message_TradingPost)Sent(Other).Last()).value);

        // The host adds the peer's 5 reputation to its own 16 and sends the new total, 21.
        SendAs(Other, ComponentManager<Raft_Network>.Value, new Message_TradingPost(Messages.TradingPost_Reputation, ComponentManager<Raft_Network>.Value.NetworkIDManager, 60U, Other.m_SteamID, 5));
        EngineHost.Frame(0.1f);
        Assert.Equal((21, 21), (ui.CurrentReputation, ((Message_TradingPost)Sent(Other).Last()).value));
        Click(close);
        Assert.Equal(MenuType.None, CanvasHelper.ActiveMenu);
    }

    [Fact]
    public void ClientAsksTheHostAndTakesItsTotal()
    {
        Scene(Other);
        Raft_Network network = ComponentManager<Raft_Network>.Value;
        // A purchase from the host drops the stock shown here from 2 to 1.
        SendAs(Other, network, new Message_TradingPost(Messages.TradingPost_Purchase, network.NetworkIDManager, 60U, Other.m_SteamID, 3));
        EngineHost.Frame(0.1f);
        inventory.AddItem("Coin", 5);
        Click(buyTab);
        Click(buy[0].GetChild(0));
        // The client's own purchase changes nothing locally until the host echoes it back.
        Click(purchase);
        Assert.Equal((0, 1), (inventory.GetItemCount("Hook"), post.buyableItems[0].stock));
        // Once the echoed message arrives, the coins are spent, the hook is given and stock
        // reaches 0.
        SendAs(Other, network, Sent(Other).Single(m => m.Type == Messages.TradingPost_Purchase));
        EngineHost.Frame(0.1f);
        Assert.Equal((0, 1, 0, false), (inventory.GetItemCount("Coin"), inventory.GetItemCount("Hook"), post.buyableItems[0].stock, purchase.interactable));
        // With 30 reputation from the host the client reaches the tier-3 limit, yet the
        // achievement list is expected to hold only the tier-2 one.
        SendAs(Other, network, new Message_TradingPost(Messages.TradingPost_Reputation, network.NetworkIDManager, 60U, Other.m_SteamID, 30));
        EngineHost.Frame(0.1f);
        Assert.Equal((30, TradingPost.Tier.Tier3), (ui.CurrentReputation, ui.CurrentTier));
        Assert.Equal(new[] { "ach_tier2Trader" }, SteamUserStats.Achievements);
    }
}
