/*
 * One item entry of a cost box, holding its icon, background and item. On Start it adds
 * PointerEnter and PointerExit entries to an EventTrigger in its children that forward to the
 * nearest BuildingUI_CostBox parent, and it adds nothing if either one is missing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BuildingUI_CostBox_Sub : MonoBehaviour
{
    public Image itemImage;

    public Image backgroundImage;

    /// <summary>
    /// Assigned by BuildingUI_CostBox.Refresh.
    /// </summary>
    [HideInInspector]
    public Item_Base item;

    #region Unity Overrides

    protected virtual void Start()
    {
        EventTrigger eventTrigger = GetComponentInChildren<EventTrigger>();
        BuildingUI_CostBox costBox = GetComponentInParent<BuildingUI_CostBox>();
        if (eventTrigger != null && costBox != null)
        {
            EventTrigger.Entry entry = new EventTrigger.Entry();
            entry.eventID = EventTriggerType.PointerEnter;
            // The callbacks hold the cost box found at Start, so moving the entry under another
            // box later does not redirect them.
            entry.callback.AddListener(delegate
            {
                costBox.PointerEnterSub(this);
            });
            eventTrigger.triggers.Add(entry);
            entry = new EventTrigger.Entry();
            entry.eventID = EventTriggerType.PointerExit;
            entry.callback.AddListener(delegate
            {
                costBox.PointerExitSub(this);
            });
            eventTrigger.triggers.Add(entry);
        }
    }

    #endregion
}
