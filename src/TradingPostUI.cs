/*
 * Runs the trading post menu. Open rebuilds the buy lists, one parent per tier, and the sell list
 * from the local inventory. Clicking an entry selects a single buyable or sellable item for the
 * detail panel that RefreshUI fills in. Reputation is stored here, clamped between 0 and the tier
 * 3 limit, and every change recomputes the current tier, which gates buying and drives the tier
 * bar. Purchases and reputation gains go through the host: the host applies and broadcasts them,
 * while a client sends its request to the host.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TradingPostUI : MonoBehaviour
{
    /* --- Properties --- */
    private int currentReputation;
    public TradingPost.Tier CurrentTier { get { return currentTier; } }
    public int CurrentReputation
    {
        get { return currentReputation; }
        // Assigning reputation clamps it and recomputes currentTier at once; with a tier 3 limit
        // of 300, setting 310 stores 300.
        set { currentReputation = Mathf.Clamp(value, 0, tier3.limit); RefreshReputationUI(); }
    }

    /* --- Fields --- */
    [SerializeField] private UI_Cost_Interactable leftPanelPrefab;
    [SerializeField] private Transform[] buyContentParent = default;
    [SerializeField] private Transform sellContentParent = default;
    [SerializeField] private GameObject rightPanel = default;
    [SerializeField] private UI_Cost rightPanelInfoCostUI = default;
    [SerializeField] private TabGroup buyAndSellTabgroup = default;
    [SerializeField] private Slider reputationSlider = default;
    [SerializeField] private Text reputationSliderText = default;
    [SerializeField] private Text reputationSliderTitle = default;
    /// <summary>
    /// Each unlock supplies the reputation limit that reaches that tier, plus its lock image and
    /// label.
    /// </summary>
    [SerializeField] private TierUnlock tier2 = default;
    [SerializeField] private TierUnlock tier3 = default;
    [SerializeField] private GameObject buySection = default;
    [SerializeField] private Color color_inStock = default;
    [SerializeField] private Color color_outOfStock = default;
    [SerializeField] private Text text_inStock = default;
    [SerializeField] private UI_Cost[] rightPanelRequiredCostsUI = default;
    [SerializeField] private Button button_purchase = default;
    [SerializeField] private GameObject sellSection = default;
    [SerializeField] private UI_Cost reputationUICost = default;
    [SerializeField] private UI_Cost sellRewardUICost = default;
    [SerializeField] private Button button_sell = default;
    [SerializeField, FMODUnity.EventRef()] private string uiClickedSound = default;
    private Network_Player localPlayer;
    private TradingPost currentTradingPost;
    /// <summary>
    /// At most one of the two selections is set; selecting one clears the other.
    /// </summary>
    private SO_TradingPost_Buyable.Instance selectedBuyableItem;
    private SO_TradingPost_Sellable selectedSellableItem;
    private Raft_Network network;
    private TradingPost.Tier currentTier;
    /// <summary>
    /// Buy entries created by Open; sell entries are not kept here.
    /// </summary>
    private List<UI_Cost_Interactable> buyableMenuItems = new List<UI_Cost_Interactable>();

    /* --- Unity Standard --- */
    private void Awake()
    {
        // Registers this instance so other code can reach it through ComponentManager.
        ComponentManager<TradingPostUI>.Value = this;
    }
    private void Start()
    {
        localPlayer = ComponentManager<Network_Player>.Value;
        network = ComponentManager<Raft_Network>.Value;

        // Switching between tabs drops any selection.
        buyAndSellTabgroup.OnNewTabOpen += OnNewTabOpen;
    }

    /* --- Event Handling --- */
    public void Button_Close()
    {
        if (currentTradingPost != null)
            currentTradingPost.CloseUI();
        else
            ComponentManager<CanvasHelper>.Value.CloseMenu(MenuType.TradingPost);
    }
    public void Button_Buy()
    {
        if (currentTradingPost != null && selectedBuyableItem != null && selectedBuyableItem.stock > 0)
        {
            // The reward item's unique index identifies the purchase. A negative index sends
            // nothing, though the UI is still refreshed.
            int index = selectedBuyableItem.reward.item.UniqueIndex;
            if (index >= 0)
            {
                Message_TradingPost msg = new Message_TradingPost(Messages.TradingPost_Purchase, network.NetworkIDManager, currentTradingPost.ObjectIndex, localPlayer.steamID.m_SteamID, index);
                // The host applies the purchase itself and broadcasts only when it succeeds; a
                // client just forwards the request.
                if (Raft_Network.IsHost)
                {
                    if (currentTradingPost.PurchaseItem(index, localPlayer))
                    {
                        network.RPC(msg, Target.Other, Steamworks.EP2PSend.k_EP2PSendReliable, NetworkChannel.Channel_Game);
                    }
                }
                else
                {
                    network.SendP2P(network.HostID, msg, Steamworks.EP2PSend.k_EP2PSendReliable, NetworkChannel.Channel_Game);
                }
            }
            RefreshUI();
        }
    }
    public void Button_Sell()
    {
        if (currentTradingPost != null && selectedSellableItem != null)
        {
            // Counted before the sale; selling the last one clears the selection below.
            int count = localPlayer.Inventory.GetItemCount(selectedSellableItem.sellableItem);
            if (count > 0)
            {
                currentTradingPost.PlaySellSound();
                // The item swap happens locally on both host and client; only reputation goes over
                // the network.
                localPlayer.Inventory.RemoveItem(selectedSellableItem.sellableItem.UniqueName, 1);
                localPlayer.Inventory.AddItem(selectedSellableItem.reward.item.UniqueName, selectedSellableItem.reward.amount);

                Message_TradingPost msg = new Message_TradingPost(Messages.TradingPost_Reputation, network.NetworkIDManager, currentTradingPost.ObjectIndex, localPlayer.steamID.m_SteamID, 0);
                if (Raft_Network.IsHost)
                {
                    // Tier-up is predicted from the reputation before the add.
                    bool tierUp = currentTier == TradingPost.Tier.Tier1 && currentReputation + selectedSellableItem.reputationReward >= tier2.limit;
                    bool tierUp2 = currentTier == TradingPost.Tier.Tier2 && currentReputation + selectedSellableItem.reputationReward >= tier3.limit;

                    // The setter refreshes the tier, so currentTier below already holds the new
                    // tier. The total, not the gain, is sent to other peers.
                    CurrentReputation += selectedSellableItem.reputationReward;

                    msg.value = CurrentReputation;
                    network.RPC(msg, Target.Other, Steamworks.EP2PSend.k_EP2PSendReliable, NetworkChannel.Channel_Game);

                    if (tierUp || tierUp2)
                        ReputationTierUp(currentTier);
                }
                else
                {
                    // A client does not change its own reputation here, so currentTier is still
                    // the old tier, and the reward itself is sent for the host to add.
                    bool tierUp = currentTier == TradingPost.Tier.Tier1 && currentReputation + selectedSellableItem.reputationReward >= tier2.limit;
                    bool tierUp2 = currentTier == TradingPost.Tier.Tier2 && currentReputation + selectedSellableItem.reputationReward >= tier3.limit;
                    msg.value = selectedSellableItem.reputationReward;
                    network.SendP2P(network.HostID, msg, Steamworks.EP2PSend.k_EP2PSendReliable, NetworkChannel.Channel_Game);

                    if (tierUp || tierUp2)
                        ReputationTierUp(currentTier + 1);
                }

                if (count == 1)
                    selectedSellableItem = null;

                // Reopening rebuilds both lists so counts and clickable states reflect the sale.
                Open(currentTradingPost);
            }
        }
    }
    private void OnNewTabOpen()
    {
        selectedBuyableItem = null;
        selectedSellableItem = null;
        RefreshUI();
    }

    /* --- Public Methods --- */
    public void Open(TradingPost tradingPost)
    {
        currentTradingPost = tradingPost;
        // Destroy is deferred to the end of the frame, so childCount does not shrink during these
        // loops and every old entry is visited.
        for (int i = 0; i < buyContentParent.Length; i++)
        {
            for (int j = 0; j < buyContentParent[i].childCount; j++)
            {
                Destroy(buyContentParent[i].GetChild(j).gameObject);
            }
        }
        for (int i = 0; i < sellContentParent.childCount; i++)
        {
            Destroy(sellContentParent.GetChild(i).gameObject);
        }

        buyableMenuItems.Clear();
        foreach (SO_TradingPost_Buyable.Instance tradingCost in tradingPost.buyableItems)
        {
            // The tier's numeric value indexes buyContentParent, so the array needs an entry for
            // every tier an item can have.
            Transform parentTransform = buyContentParent[(int)tradingCost.tier];
            UI_Cost_Interactable newInstance = Instantiate(leftPanelPrefab, parentTransform);
            newInstance.Refresh(tradingCost.reward);
            // An entry is clickable only while it is in stock and the current tier has reached the
            // item's tier.
            newInstance.backgroundButton.interactable = tradingCost.stock > 0 && currentTier >= tradingCost.tier;
            // Each foreach iteration has its own variable, so every handler selects its own item.
            newInstance.OnPointerClick += (UI_Cost_Interactable box) =>
            {
                selectedSellableItem = null;
                selectedBuyableItem = tradingCost;
                RefreshUI();
                PlayClickSound();
            };

            buyableMenuItems.Add(newInstance);
        }

        foreach (SO_TradingPost_Sellable sellableItem in TradingPost.SellableItems)
        {
            // Sell entries show how many of the item the local player holds and are disabled at
            // zero.
            int playerItemCount = localPlayer.Inventory.GetItemCount(sellableItem.sellableItem);
            UI_Cost_Interactable newInstance = Instantiate(leftPanelPrefab, sellContentParent);
            newInstance.Refresh(new Cost(sellableItem.sellableItem, playerItemCount));
            newInstance.backgroundButton.interactable = playerItemCount > 0;
            newInstance.OnPointerClick += (UI_Cost_Interactable box) =>
            {
                selectedBuyableItem = null;
                selectedSellableItem = sellableItem;
                RefreshUI();
                PlayClickSound();
            };
        }

        RefreshUI();
    }
    public void RefreshUI()
    {
        // Fetched here in case this runs before Start has set it.
        if (localPlayer == null)
            localPlayer = ComponentManager<Network_Player>.Value;

        rightPanel.SetActiveSafe(selectedBuyableItem != null || selectedSellableItem != null);
        buySection.SetActiveSafe(selectedBuyableItem != null);
        sellSection.SetActiveSafe(selectedSellableItem != null);

        RefreshReputationUI();

        // Tab index 0 shows buyable details; any other tab, or none, takes the sell branch.
        if (buyAndSellTabgroup.SelectedTabButton != null && buyAndSellTabgroup.SelectedTabButton.tabIndex == 0)
        {
            if (selectedBuyableItem != null)
            {
                bool inStock = selectedBuyableItem.stock > 0;
                rightPanelInfoCostUI.Refresh(selectedBuyableItem.reward);
                bool allRequirementsMet = true;
                for (int i = 0; i < rightPanelRequiredCostsUI.Length; i++)
                {
                    UI_Cost costUI = rightPanelRequiredCostsUI[i];
                    // Slots beyond the item's cost count are hidden: with four slots and two
                    // costs, slots 0 and 1 show and slots 2 and 3 hide.
                    costUI.gameObject.SetActiveSafe(i < selectedBuyableItem.cost.Length);
                    if (costUI.gameObject.activeSelf)
                    {
                        int playerItemCount = localPlayer.Inventory.GetItemCount(selectedBuyableItem.cost[i].item);
                        if (playerItemCount < selectedBuyableItem.cost[i].amount)
                        {
                            allRequirementsMet = false;
                        }
                        costUI.Refresh(selectedBuyableItem.cost[i], playerItemCount);
                    }
                }
                // A tier that is too low overrides the stock message.
                if (currentTier < selectedBuyableItem.tier)
                {
                    text_inStock.text = Helper.GetTerm("Game/NotEnoughReputation");
                    text_inStock.color = color_outOfStock;
                }
                else
                {
                    if (inStock)
                    {
                        LocalizationParameters.itemX = selectedBuyableItem.stock.ToString();
                        text_inStock.text = Helper.GetTerm("Game/InStock", true);
                        text_inStock.color = color_inStock;
                    }
                    else
                    {
                        text_inStock.text = Helper.GetTerm("Game/OutOfStock");
                        text_inStock.color = color_outOfStock;
                    }
                }
                // Buying needs every cost covered, stock left and a high enough tier.
                button_purchase.interactable = allRequirementsMet && inStock && currentTier >= selectedBuyableItem.tier;
            }
        }
        else if (selectedSellableItem != null)
        {
            rightPanelInfoCostUI.Refresh(new Cost(selectedSellableItem.sellableItem, 0));
            sellRewardUICost.Refresh(selectedSellableItem.reward);
            // The reputation reward is shown through a cost slot that has no item.
            reputationUICost.Refresh(new Cost(null, selectedSellableItem.reputationReward));

            int playerItemCount = localPlayer.Inventory.GetItemCount(selectedSellableItem.sellableItem);
            button_sell.interactable = playerItemCount > 0;
        }
    }
    private void PlayClickSound()
    {
        if (uiClickedSound != string.Empty)
            FMODUnity.RuntimeManager.PlayOneShot(uiClickedSound);
    }
    private void RefreshReputationUI()
    {
        // Tiers come from thresholds: reputation at or above the tier 3 limit gives Tier3, at or
        // above the tier 2 limit gives Tier2, and anything lower gives Tier1.
        currentTier = TradingPost.Tier.Tier1;
        if (CurrentReputation >= tier2.limit && CurrentReputation < tier3.limit)
        {
            currentTier = TradingPost.Tier.Tier2;
        }
        else if (CurrentReputation >= tier3.limit)
        {
            currentTier = TradingPost.Tier.Tier3;
        }

        bool tier2_locked = currentTier == TradingPost.Tier.Tier1;
        tier2.lockImage.gameObject.SetActiveSafe(tier2_locked);
        tier2.text.text = (tier2_locked ? "T2     " : Helper.GetTerm("Game/Tier") + " 2");

        bool tier3_locked = currentTier == TradingPost.Tier.Tier1 || currentTier == TradingPost.Tier.Tier2;
        tier3.lockImage.gameObject.SetActiveSafe(tier3_locked);
        tier3.text.text = (tier3_locked ? "T3     " : Helper.GetTerm("Game/Tier") + " 3");


        // The bar measures against the tier 2 limit in Tier1 and against the tier 3 limit after
        // that. With limits 100 and 300 and 150 reputation, the tier is Tier2, the bar fills to
        // 0.5 and the text reads 150/300.
        int limit = tier2.limit;
        if (currentTier == TradingPost.Tier.Tier2 || currentTier == TradingPost.Tier.Tier3)
            limit = tier3.limit;

        float sliderValue = Mathf.Clamp01((float)CurrentReputation / limit);
        reputationSlider.value = sliderValue;
        // The tier number shown is the tier's numeric value plus one.
        reputationSliderTitle.text = Helper.GetTerm("Game/Tier") + " " + ((int)currentTier + 1);
        reputationSliderText.text = CurrentReputation + "/" + limit;
    }

    /* --- Other Methods --- */
    public void CheckAndRunTierUp(int totalRep)
    {
        // Compares a reputation total from outside with the tier before that total is applied.
        // Because currentTier holds one value, at most one branch fires, so a jump from Tier1 past
        // the tier 3 limit unlocks only tier 2 here.
        bool tier2_up = currentTier == TradingPost.Tier.Tier1 && totalRep >= tier2.limit;
        bool tier3_up = currentTier == TradingPost.Tier.Tier2 && totalRep >= tier3.limit;

        if (tier2_up)
            ReputationTierUp(TradingPost.Tier.Tier2);
        if (tier3_up)
            ReputationTierUp(TradingPost.Tier.Tier3);
    }
    private void ReputationTierUp(TradingPost.Tier tier)
    {
        // The sound needs an open trading post; the achievements do not.
        if (currentTradingPost != null)
            currentTradingPost.PlayTierUpSound();

        switch (tier)
        {
            case TradingPost.Tier.Tier2:
                AchievementHandler.UnlockAchievement(AchievementType.ach_tier2Trader);
                break;
            // Reaching tier 3 unlocks the tier 2 achievement as well; other tier values only play
            // the sound.
            case TradingPost.Tier.Tier3:
                AchievementHandler.UnlockAchievement(AchievementType.ach_tier2Trader);
                AchievementHandler.UnlockAchievement(AchievementType.ach_tier3Trader);
                break;
        }
    }
}
