using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Clicking it opens its tab in the group above it.
/// </summary>
public class TabButton : MonoBehaviour, IPointerClickHandler
{
    public int tabIndex;

    public void OnPointerClick(PointerEventData eventData)
    {
        GetComponentInParent<TabGroup>().OpenTab(this);
    }
}
