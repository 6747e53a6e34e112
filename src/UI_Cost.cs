/*
 * Displays a cost as an item sprite with an amount, or as the amount owned over the amount needed.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An item's picture with an amount.
/// </summary>
public class UI_Cost : MonoBehaviour
{
    [SerializeField] private Image itemImage;
    [SerializeField] private Text amountText;

    public void Refresh(Cost cost)
    {
        // With no item the image is hidden and only the amount shows.
        itemImage.gameObject.SetActiveSafe(cost.item != null);
        if (cost.item != null)
        {
            itemImage.sprite = cost.item.settings_Inventory.Sprite;
        }
        amountText.text = cost.amount.ToString();
    }

    /// <summary>
    /// Shows "have/need".
    /// </summary>
    public void Refresh(Cost cost, int playerAmount)
    {
        Refresh(cost);
        // Holding 3 of 5 shows 3/5.
        amountText.text = playerAmount + "/" + cost.amount;
    }
}
