/*
 * Checks the building and crafting cost UI against real inventories. The cost-box tests total the
 * counts of every accepted item, optionally including a second inventory, and turn that into a
 * label, a pass/fail result and a canvas alpha. The crafting test drives pointer events, which set
 * the description text and the quick-craft button, then clicks the button to craft and consume
 * items. The remaining tests cover the BuildingUI's facing and menu blocking, and the
 * research-table outcome of the blueprint fixer for each host/note combination.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class BuildingUITests : SceneTest
{
    private readonly Item_Base plank = Item(1, "Plank"), scrap = Item(2, "Scrap");

    /// <summary>
    /// Returns a fresh sub-entry prefab under a RectTransform for the cost boxes to instantiate.
    /// </summary>
    private static BuildingUI_CostBox_Sub SubPrefab()
    {
        return new GameObject("Sub", typeof(RectTransform)).AddComponent<BuildingUI_CostBox_Sub>();
    }

    [Fact]
    public void CostBoxCountsEveryAcceptedItem()
    {
        PlayerInventory inventory = new GameObject().AddComponent<PlayerInventory>();
        inventory.secondInventory = new GameObject().AddComponent<Inventory>();
        inventory.AddItem("Plank", 2);
        inventory.AddItem("Scrap", 1);
        // The main inventory holds 2 planks and 1 scrap, which is 3 accepted items. The second
        // inventory adds 4 more scrap.
        inventory.secondInventory.AddItem("Scrap", 4);
        CanvasGroup group = new GameObject().AddComponent<CanvasGroup>();
        Text label = Make<Text>(), displayName = Child<Text>(group);
        Transform subParent = At(0, 0, 0);
        BuildingUI_CostBox_Disabled box = Make<BuildingUI_CostBox_Disabled>("subPrefab", SubPrefab(), "subParent", subParent, "label", label, "displayName", displayName, "items", new List<Item_Base> { plank, scrap }, "requiredAmount", 5, "canvasGroup", group);
        box.SetAmountInInventory(inventory, false);
        // Counting only the main inventory gives 3 of 5. That fails, so the group fades to alpha
        // 0.5 and the display name stays hidden.
        Assert.Equal(("3/5", false, 0.5f, false), (label.text, box.MeetsRequirements(), group.alpha, displayName.gameObject.activeSelf));
        box.SetAmountInInventory(inventory, true);
        // Passing true also counts the second inventory: 3 + 4 = 7, which meets 5, and alpha goes
        // back to 1.
        Assert.Equal(("7/5", true, 1f), (label.text, box.MeetsRequirements(), group.alpha));
        group.gameObject.SetActive(false);
        // Narrowing the cost to planks alone rebuilds the subs, giving one BuildingUI_CostBox_Sub
        // for the plank, and shows that item's name.
        box.SetRequiredItem(new[] { plank });
        BuildingUI_CostBox_Sub[] subs = subParent.GetComponentsInChildren<BuildingUI_CostBox_Sub>();
        Assert.Equal((2, 1), (subParent.childCount, subs.Length));
        Assert.Same(plank, subs[0].item);
        Assert.Equal("Plank", displayName.text);
        // With unlimited resources, the label reports the requirement as met even though the
        // inventory holds only 2 planks.
        GameModeValueManager.CurrentGameModeValue.playerSpecificVariables.unlimitedResources = true;
        box.SetAmountInInventory(inventory, false);
        box.SetRequiredAmount(3);
        Assert.Equal(("3/3", true), (label.text, box.MeetsRequirements()));

        Text cookingLabel = Make<Text>();
        // The cooking-pot variant shows only the required amount, as "x" followed by the number.
        Make<BuildingUI_CostBox_CookingpotRecipe>("subPrefab", SubPrefab(), "label", cookingLabel, "items", new List<Item_Base> { plank }, "requiredAmount", 3).Refresh();
        Assert.Equal("x3", cookingLabel.text);
    }

    [Fact]
    public void CraftingSubsDescribeAndQuickCraft()
    {
        Raft_Network network = Network(Me);
        Text description = Make<Text>();
        PlayerInventory inventory = network.GetLocalPlayer().gameObject.AddComponent<PlayerInventory>().Set("descriptionText", description);
        Item_Base rope = Item(3, "Rope");
        // A rope costs 2 items taken from planks or scrap in any mix, and one craft yields 2
        // ropes.
        rope.settings_recipe = new ItemInstance_Recipe { CanCraft = true, AmountToCraft = 2, NewCost = new[] { new CostMultiple { items = new[] { plank, scrap }, amount = 2 } } };
        BuildingUI_CostBox_CraftingCost box = Make<BuildingUI_CostBox_CraftingCost>();
        BuildingUI_Costbox_Sub_Crafting sub = Child<BuildingUI_Costbox_Sub_Crafting>(box);
        sub.item = rope;
        Button button = Child<Button>(sub);
        sub.Set("quickCraftButton", button);
        button.onClick.AddListener(sub.OnQuickCraft);
        BuildingUI_CostBox_Sub plain = Child<BuildingUI_CostBox_Sub>(box);
        plain.item = scrap;
        EventTrigger trigger = Child<EventTrigger>(plain);
        EngineHost.Frame(0.1f);

        EngineHost.Pointer(sub.gameObject, EventTriggerType.PointerEnter);
        EngineHost.Frame(0.1f);
        // Hovering the craftable sub shows its name and the quick-craft button, but the button
        // stays disabled while the inventory is empty.
        Assert.Equal(("Rope", true, false), (description.text, button.gameObject.activeSelf, button.interactable));
        inventory.AddItem("Plank", 1);
        inventory.AddItem("Scrap", 2);
        EngineHost.Frame(0.1f);
        Assert.True(button.interactable);
        EngineHost.Pointer(button.gameObject, EventTriggerType.PointerClick);
        // Quick craft takes 1 plank and 1 scrap to make up the cost of 2, so the result is 0
        // planks, 1 scrap and 2 ropes.
        Assert.Equal((0, 1, 2), (inventory.GetItemCount("Plank"), inventory.GetItemCount("Scrap"), inventory.GetItemCount("Rope")));
        EngineHost.Pointer(sub.gameObject, EventTriggerType.PointerExit);
        // Leaving the sub clears the description and hides the button.
        Assert.Equal(("", false), (description.text, button.gameObject.activeSelf));

        EngineHost.Pointer(trigger.gameObject, EventTriggerType.PointerEnter);
        Assert.Equal("Scrap", description.text);
        // Leaving the game drops the box's reference to the player inventory.
        Make<GameManager>().LeaveGame();
        Assert.Null(box.PlayerInventory);
    }

    [Fact]
    public void BuildingUIFacesAwayWhileShown()
    {
        Make<Camera>();
        Make<Player>();
        CanvasHelper canvas = Make<CanvasHelper>();
        BuildingUI ui = Make<BuildingUI>();
        ui.transform.position = new Vector3(3f, 0f, 0f);
        ui.Show();
        EngineHost.Frame(0.1f);
        // The UI sits at x=3 with the player at the origin, so after Show it faces along +x, away
        // from the viewer.
        Assert.Equal(Vector3.right, ui.transform.forward);
        ui.Hide();
        Assert.False(ui.gameObject.activeSelf || ui.IsVisible);
        // While another menu such as the wardrobe is open, Show does nothing.
        canvas.OpenMenuCloseOther(MenuType.Wardrobe);
        ui.Show();
        Assert.False(ui.gameObject.activeSelf);
    }

    [Theory]
    [InlineData(true, true, false)]
    [InlineData(true, false, true)]
    [InlineData(false, true, true)]
    public void BlueprintFixerResearchesOnTheHostWithTheNote(bool host, bool unlocked, bool researchable)
    {
        Network(host ? Me : Other);
        Item_Base radio = Item(372, "Radio");
        Make<ItemManager>("items", new[] { radio, Item(373, "Other") });
        Make<NoteBook>().notes.Add(new NoteBookNote { destination = ChunkPointType.Landmark_RadioTower, isUnlocked = unlocked });
        Inventory_ResearchTable table = Make<Inventory_ResearchTable>();
        Make<SaveAndLoad>();
        Make<EarlyAccessBlueprintFixer>();
        EngineHost.Frames(0.3f);
        // The radio blueprint becomes unresearchable only when the game is the host and the radio
        // tower note is unlocked. Item 373 stays researchable in all three cases.
        Assert.Equal(researchable, table.CanResearchBlueprint(radio));
        Assert.True(table.CanResearchBlueprint(ItemManager.GetItemByIndex(373)));
    }
}
