/*
 * A cost box that lists one or more required items with one icon entry per item and an
 * amount/required label. Refresh grows the entry list from subPrefab when there are more items
 * than entries, fills the first items.Count entries, hides the rest, and rewrites the label only
 * when amount or requiredAmount changed since the last write. The setters change items or amounts
 * and then call Refresh, and SetAmountInInventory sums the inventory counts of all listed items.
 * Subclasses extend Refresh and the pointer callbacks that entries raise.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BuildingUI_CostBox : MonoBehaviour
{
    #region Variables

    [Header("Basics")]

    [SerializeField] private BuildingUI_CostBox_Sub subPrefab; // This is what is instantiated in when there is more ingredients

    /// <summary>
    /// May be filled in the inspector; the list grows but never shrinks, and surplus entries are
    /// hidden instead.
    /// </summary>
    [SerializeField] private List<BuildingUI_CostBox_Sub> subs;

    [SerializeField] private Transform subParent; // This is where the subs will be parented

    [SerializeField] private Image radialImage; // Optional

    [SerializeField] protected Text label; // Optional

    [SerializeField] protected TextMeshProUGUI labelTextMeshPro; // Optional

    [SerializeField] protected Text displayName; // Optional

    [SerializeField] protected List<Item_Base> items; // These are the items required to meet the requirement

    [SerializeField] protected int requiredAmount = 1; // This is the amount value required to meet the requirement

    private int amount; // This is the current amount

    private int lastAmount; // This just used to avoid updating label text every frame if the value is correct

    private int lastRequiredAmount; // This just used to avoid updating label text every frame if the value is correct

    #endregion

    private void Awake()
    {
        // The radial starts hidden; SetRadial(float) reveals it when a fill value is set.
        SetRadial(false);
    }

    #region Refresh/Label

    public virtual void Refresh()
    {
        // With no items nothing is changed, including the label.
        if (items == null || items.Count == 0)
        {
            return;
        }
        if (subs == null || items.Count > subs.Count)
        {
            SetNewSubLength(items.Count);
        }
        if (displayName != null)
        {
            // The display name appears only when exactly one item is required, showing that item's
            // name.
            displayName.gameObject.SetActive(items.Count == 1);
        }
        for (int i = 0; i < subs.Count; i++)
        {
            BuildingUI_CostBox_Sub sub = subs[i];
            if (i < items.Count)
            {
                Item_Base item = items[i];

                sub.item = item;

                if (sub.itemImage != null)
                {
                    sub.itemImage.sprite = item.settings_Inventory.Sprite;
                }
                if (displayName != null && displayName.gameObject.activeSelf && i == 0)
                {
                    displayName.text = item.settings_Inventory.DisplayName;
                }
                sub.gameObject.SetActive(value: true);
            }
            else
            {
                sub.gameObject.SetActive(value: false);
            }
        }
        // With unlimited resources the label always reads required over required, for example
        // "3/3", whatever the amount is.
        if (GameModeValueManager.GetCurrentGameModeValue().playerSpecificVariables.unlimitedResources)
        {
            if (lastRequiredAmount != requiredAmount)
            {
                lastRequiredAmount = requiredAmount;
                SetLabel(string.Concat(requiredAmount, "/", requiredAmount));
            }
        }
        else if (lastAmount != amount || lastRequiredAmount != requiredAmount)
        {
            lastAmount = amount;
            lastRequiredAmount = requiredAmount;
            // Example: amount 2 and requiredAmount 5 write "2/5"; further Refresh calls with the
            // same values leave the label alone.
            SetLabel(string.Concat(amount, "/", requiredAmount));
        }
    }

    public virtual void PointerEnterSub(BuildingUI_CostBox_Sub sub)
    {
    }

    public virtual void PointerExitSub(BuildingUI_CostBox_Sub sub)
    {
    }

    #endregion

    #region Requirements

    // Returns true if the box contains this items as a requirement
    public bool RequiresItem(Item_Base item)
    {
        foreach (Item_Base requiredItem in items)
        {
            // Matches by UniqueIndex, so any item instance with the same index counts.
            if (requiredItem.UniqueIndex == item.UniqueIndex)
            {
                return true;
            }
        }
        return false;
    }

    // Returns true if the box contains this items as a requirement
    public bool RequiresItem(string uniqueName)
    {
        foreach (Item_Base requiredItem in items)
        {
            // Matches by UniqueName.
            if (requiredItem.UniqueName == uniqueName)
            {
                return true;
            }
        }
        return false;
    }

    public bool MeetsRequirements()
    {
        // Under unlimited resources SetAmountInInventory stores int.MaxValue, so this is then met
        // for any required amount.
        return amount >= requiredAmount;
    }

    #endregion

    #region Setters

    public void SetAmount(int newAmount)
    {
        // Not clamped, unlike IncrementAmount.
        amount = newAmount;
        Refresh();
    }

    public void IncrementAmount(int amountToIncrement)
    {
        amount += amountToIncrement;
        // Example: amount 4, requiredAmount 5, increment 3 gives 7, clamped to 5; negative
        // increments stop at 0.
        amount = Mathf.Clamp(amount, 0, requiredAmount);
        Refresh();
    }

    public void SetAmountInInventory(PlayerInventory inventory, bool includeSecondaryInventory)
    {
        if (!GameModeValueManager.GetCurrentGameModeValue().playerSpecificVariables.unlimitedResources)
        {
            int count = 0;
            // Counts of every listed item are added together, so a mix counts toward one
            // requirement: 2 of A plus 3 of B gives 5. Null entries are skipped.
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i] != null)
                {
                    count += inventory.GetItemCount(items[i].UniqueName);
                    if (includeSecondaryInventory && inventory.secondInventory != null)
                    {
                        count += inventory.secondInventory.GetItemCount(items[i].UniqueName);
                    }
                }
            }
            SetAmount(count);
        }
        else
        {
            SetAmount(int.MaxValue);
        }
    }

    public void SetRequiredItem(Item_Base item)
    {
        // Only the first item is replaced; any further items stay in the list.
        if (items.Count == 0)
        {
            items.Add(item);
        }
        else
        {
            items[0] = item;
        }
        Refresh();
    }

    public void SetRequiredItem(Item_Base[] items)
    {
        // The array is copied into a new list.
        this.items = items.ToList();
        Refresh();
    }

    public void SetRequiredItem(List<Item_Base> items)
    {
        // The caller's list itself is kept, so later changes to it show on the next Refresh.
        this.items = items;
        Refresh();
    }

    public void SetRequiredAmount(int newRequiredAmount)
    {
        requiredAmount = newRequiredAmount;
        Refresh();
    }

    #endregion

    #region Getters

    public int GetAmount()
    {
        return amount;
    }

    #endregion

    #region Show/Hide

    public void HideText()
    {
        // The TextMeshPro label is preferred; the plain Text label is used only when no
        // TextMeshPro label is set.
        if (labelTextMeshPro != null)
        {
            labelTextMeshPro.gameObject.SetActive(value: false);
        }
        else
        {
            label.gameObject.SetActive(value: false);
        }
    }

    public void ShowText()
    {
        if (labelTextMeshPro != null)
        {
            labelTextMeshPro.gameObject.SetActive(value: true);
        }
        else
        {
            label.gameObject.SetActive(value: true);
        }
    }

    public void Hide()
    {
        base.gameObject.SetActive(value: false);
    }

    public void Show()
    {
        base.gameObject.SetActive(value: true);
    }

    public void SetRadial(float normal)
    {
        if (radialImage != null)
        {
            // The radial is made visible before filling; normal is used directly as the fill
            // amount, with 0 empty and 1 full.
            if (!radialImage.gameObject.activeSelf)
            {
                SetRadial(visible: true);
            }
            radialImage.fillAmount = normal;
        }
    }

    public void SetRadial(bool visible)
    {
        if (radialImage != null)
        {
            radialImage.gameObject.SetActive(visible);
        }
    }

    public void SetRadial(Sprite sprite)
    {
        // Changes the sprite without changing visibility.
        radialImage.sprite = sprite;
    }

    #endregion

    private void SetNewSubLength(int length)
    {
        if (subs == null)
        {
            subs = new List<BuildingUI_CostBox_Sub>();
        }
        while (subs.Count < length)
        {
            BuildingUI_CostBox_Sub sub = Object.Instantiate(subPrefab, subParent);
            // Each new entry starts at its parent's origin.
            sub.GetComponent<RectTransform>().localPosition = Vector3.zero;
            subs.Add(sub);
        }
    }

    protected void SetLabel(string text)
    {
        if (labelTextMeshPro != null)
        {
            labelTextMeshPro.text = text;
        }
        else
        {
            label.text = text;
        }
    }
}
