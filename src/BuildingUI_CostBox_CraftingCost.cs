/*
 * A crafting cost box that shows the hovered entry's item description through the local player's
 * inventory and clears it when the pointer leaves. The inventory is cached in a static field
 * shared by all such boxes, set by the first Start and cleared on the DestroyStaticInstances scene
 * event so that a later Start fetches it again. Enabled and disabled styling comes from its base
 * class.
 */
using UnityEngine;

public class BuildingUI_CostBox_CraftingCost : BuildingUI_CostBox_Disabled, SceneEventInterface
{
    private static PlayerInventory playerInventory;

    #region Properties

    public PlayerInventory PlayerInventory
    {
        get
        {
            return playerInventory;
        }
    }

    #endregion

    #region Unity Overrides

    private void Start()
    {
        if (playerInventory == null)
        {
            playerInventory = ComponentManager<Network_Player>.Value.Inventory;
        }
    }

    #endregion

    #region Interface Implementation

    void SceneEventInterface.OnSceneEvent(SceneEvent sceneEvent)
    {
        if (sceneEvent == SceneEvent.DestroyStaticInstances)
        {
            playerInventory = null;
        }
    }

    #endregion


    #region Descriptions

    public override void PointerEnterSub(BuildingUI_CostBox_Sub sub)
    {
        // Does nothing until Start has cached the inventory.
        if (sub != null && playerInventory != null)
        {
            playerInventory.SetItemDescription(sub.item);
        }
    }

    public override void PointerExitSub(BuildingUI_CostBox_Sub sub)
    {
        if (playerInventory != null)
        {
            playerInventory.SetItemDescription(null);
        }
    }

    #endregion
}
