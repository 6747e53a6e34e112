/*
 * Extends the inventory with cost removal across interchangeable items and a label that shows an
 * item's display name.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerInventory : Inventory
{
    public Inventory secondInventory;

    [SerializeField] private Text descriptionText;

    public int GetItemCount(Item_Base item)
    {
        return GetItemCount(item.UniqueName);
    }

    /// <summary>
    /// Takes each line's amount from its items, the first ones first.
    /// </summary>
    public void RemoveCostMultiple(CostMultiple[] costs)
    {
        foreach (CostMultiple cost in costs)
        {
            int remaining = cost.amount;
            foreach (Item_Base item in cost.items)
            {
                // Takes what each item holds, up to the remaining need: needing 5 from items
                // holding 3 and 4 removes 3, then 2.
                int taken = Mathf.Min(remaining, GetItemCount(item));
                RemoveItem(item.UniqueName, taken);
                remaining -= taken;
            }
        }
    }

    public void SetItemDescription(Item_Base item)
    {
        // Null clears the label.
        descriptionText.text = item == null ? "" : item.settings_Inventory.DisplayName;
    }
}
