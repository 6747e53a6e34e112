/*
 * Opens its menu when looked at with Interact pressed, and handles purchase and reputation
 * messages. Every peer lowers a post's stock on a purchase, but only the buyer's own peer moves
 * items. The host sums reputation and rebroadcasts the total; other peers check for a tier-up and
 * adopt that total.
 */
using System.Collections.Generic;
using System.Linq;
using Steamworks;
using UnityEngine;

/// <summary>
/// A trading post: its stock to buy and, for all posts, what can be sold for reputation.
/// </summary>
public class TradingPost : MonoBehaviour_ID_Network, IRaycastable
{
    public enum Tier
    {
        Tier1,
        Tier2,
        Tier3
    }

    /// <summary>
    /// Static and overwritten in each post's Awake, so the last post to wake decides the shared
    /// list.
    /// </summary>
    public static List<SO_TradingPost_Sellable> SellableItems = new List<SO_TradingPost_Sellable>();

    public List<SO_TradingPost_Buyable.Instance> buyableItems = new List<SO_TradingPost_Buyable.Instance>();
    [SerializeField] private SO_TradingPost_Sellable[] sellableItems = new SO_TradingPost_Sellable[0];
    [SerializeField, FMODUnity.EventRef] private string eventRef_sell = default;
    [SerializeField, FMODUnity.EventRef] private string eventRef_tierUp = default;

    private void Awake()
    {
        SellableItems = sellableItems.ToList();
    }

    /// <summary>
    /// The buyable with that reward, if in stock; only the buyer's own peer pays and gets it, as its
    /// screen checked the costs.
    /// </summary>
    public bool PurchaseItem(int itemIndex, Network_Player player)
    {
        // Matches on the reward item's UniqueIndex; the first match wins.
        SO_TradingPost_Buyable.Instance buyable = buyableItems.Find(b => b.reward.item.UniqueIndex == itemIndex);
        if (buyable == null || buyable.stock <= 0)
        {
            return false;
        }
        if (player == ComponentManager<Network_Player>.Value)
        {
            foreach (Cost cost in buyable.cost)
            {
                player.Inventory.RemoveItem(cost.item.UniqueName, cost.amount);
            }
            player.Inventory.AddItem(buyable.reward.item.UniqueName, buyable.reward.amount);
        }
        // Stock 1 drops to 0, and a later purchase of it returns false.
        buyable.stock--;
        return true;
    }

    public void CloseUI()
    {
        ComponentManager<CanvasHelper>.Value.CloseMenu(MenuType.TradingPost);
    }

    public void PlaySellSound()
    {
        FMODUnity.RuntimeManager.PlayOneShot(eventRef_sell, transform.position);
    }

    public void PlayTierUpSound()
    {
        FMODUnity.RuntimeManager.PlayOneShot(eventRef_tierUp, transform.position);
    }

    public void OnIsRayed()
    {
        // Opens only when no other menu is open, on the frame Interact goes down.
        if (CanvasHelper.ActiveMenu == MenuType.None && MyInput.GetButtonDown("Interact"))
        {
            ComponentManager<CanvasHelper>.Value.OpenMenuCloseOther(MenuType.TradingPost);
            ComponentManager<TradingPostUI>.Value.Open(this);
        }
    }

    public void OnRayEnter()
    {
    }

    public void OnRayExit()
    {
    }

    public override bool Deserialize(Message_NetworkBehaviour msg, CSteamID remoteID)
    {
        Message_TradingPost message = msg as Message_TradingPost;
        Raft_Network network = ComponentManager<Raft_Network>.Value;
        TradingPostUI ui = ComponentManager<TradingPostUI>.Value;
        switch (msg.Type)
        {
            case Messages.TradingPost_Purchase:
                bool purchased = PurchaseItem(message.value, network.GetPlayerFromID(message.SteamID));
                ui.RefreshUI();
                // Only the host relays, and only a purchase that succeeded there.
                return Raft_Network.IsHost && purchased;
            case Messages.TradingPost_Reputation:
                if (Raft_Network.IsHost)
                {
                    // Adds the delta: 40 plus 10 gives 50, and the outgoing message carries 50
                    // rather than 10.
                    ui.CurrentReputation += message.value;
                    message.value = ui.CurrentReputation;
                    // Broadcast here, so returning false keeps the generic relay in Raft_Network
                    // from sending it a second time.
                    network.RPC(message, Target.Other, EP2PSend.k_EP2PSendReliable, NetworkChannel.Channel_Game);
                }
                else
                {
                    // Checked before the total is overwritten, so the check sees the old total
                    // against the new one.
                    ui.CheckAndRunTierUp(message.value);
                    ui.CurrentReputation = message.value;
                }
                return false;
        }
        return base.Deserialize(msg, remoteID);
    }
}
