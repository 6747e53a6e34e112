using System;
using System.Linq;
using UnityEngine;

[Serializable]
public class ItemInstance_Inventory
{
    public string DisplayName;
    public Sprite Sprite;
}

[Serializable]
public class ItemInstance_Recipe
{
    public bool CanCraft;
    public CostMultiple[] NewCost = new CostMultiple[0];
    public int AmountToCraft = 1;

    /// <summary>
    /// Every line of the cost is covered by the inventory.
    /// </summary>
    public bool HasEnoughResourcesToCraft(PlayerInventory inventory)
    {
        return NewCost.All(cost => cost.items.Sum(item => inventory.GetItemCount(item)) >= cost.amount);
    }
}

/// <summary>
/// An item asset.
/// </summary>
public class Item_Base : ScriptableObject
{
    public int UniqueIndex;
    public string UniqueName;
    public ItemInstance_Inventory settings_Inventory = new ItemInstance_Inventory();
    public ItemInstance_Recipe settings_recipe = new ItemInstance_Recipe();
}
