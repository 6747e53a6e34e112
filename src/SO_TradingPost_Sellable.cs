/*
 * Asset pairing a sellable item with its reward and reputation gain.
 */
using UnityEngine;

public class SO_TradingPost_Sellable : ScriptableObject
{
    public Item_Base sellableItem;
    public Cost reward;
    public int reputationReward;
}
