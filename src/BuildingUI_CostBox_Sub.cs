using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BuildingUI_CostBox_Sub : MonoBehaviour
{
    public Image itemImage;

    public Image backgroundImage;

    [HideInInspector]
    public Item_Base item;

    #region Unity Overrides

    /// <summary>
    /// Hover events are wired to the parent cost box through a child EventTrigger, if both exist.
    /// </summary>
    protected virtual void Start()
    {
        EventTrigger componentInChildren = GetComponentInChildren<EventTrigger>();
        BuildingUI_CostBox componentInParent = GetComponentInParent<BuildingUI_CostBox>();
        if (componentInChildren != null && componentInParent != null)
        {
            EventTrigger.Entry entry = new EventTrigger.Entry();
            entry.eventID = EventTriggerType.PointerEnter;
            entry.callback.AddListener(delegate
            {
                componentInParent.PointerEnterSub(this);
            });
            componentInChildren.triggers.Add(entry);
            entry = new EventTrigger.Entry();
            entry.eventID = EventTriggerType.PointerExit;
            entry.callback.AddListener(delegate
            {
                componentInParent.PointerExitSub(this);
            });
            componentInChildren.triggers.Add(entry);
        }
    }

    #endregion
}
