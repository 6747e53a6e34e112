/*
 * A crafting item entry that receives pointer events through the event-system interfaces and
 * forwards them to its parent crafting cost box. While hovered, it shows a quick-craft button if
 * the item's recipe can be crafted and has a cost. While the button is active, Update keeps it
 * clickable only when the player's inventory has enough resources. The button hides again on
 * pointer exit and when the entry is disabled.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BuildingUI_Costbox_Sub_Crafting : BuildingUI_CostBox_Sub, IPointerEnterHandler, IEventSystemHandler, IPointerExitHandler
{
    [SerializeField]
    private Button quickCraftButton;

    private BuildingUI_CostBox_CraftingCost costBox;

    #region Unity Overrides

    protected override void Start()
    {
        // The base Start is not called, so no EventTrigger entries are added; forwarding comes
        // only from OnPointerEnter and OnPointerExit.
        costBox = GetComponentInParent<BuildingUI_CostBox_CraftingCost>();
    }

    private void Update()
    {
        if (quickCraftButton != null && quickCraftButton.gameObject.activeInHierarchy)
        {
            quickCraftButton.interactable = item.settings_recipe.HasEnoughResourcesToCraft(costBox.PlayerInventory);
        }
    }

    private void OnDisable()
    {
        if (quickCraftButton != null)
        {
            quickCraftButton.gameObject.SetActive(false);
        }
    }

    #endregion

    #region Interface Implementation

    public void OnPointerEnter(PointerEventData eventData)
    {
        costBox.PointerEnterSub(this);
        if (quickCraftButton != null && item.settings_recipe.CanCraft && item.settings_recipe.NewCost.Length != 0)
        {
            quickCraftButton.gameObject.SetActive(true);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        costBox.PointerExitSub(this);
        if (quickCraftButton != null)
        {
            quickCraftButton.gameObject.SetActive(false);
        }
    }

    #endregion

    #region Quick Craft

    public void OnQuickCraft()
    {
        if (item != null)
        {
            // Removes the recipe cost and then adds AmountToCraft of the item; the
            // enough-resources check happens only through the button's interactable state set in
            // Update.
            costBox.PlayerInventory.RemoveCostMultiple(item.settings_recipe.NewCost);
            costBox.PlayerInventory.AddItem(item.UniqueName, item.settings_recipe.AmountToCraft);
        }
    }

    #endregion
}
