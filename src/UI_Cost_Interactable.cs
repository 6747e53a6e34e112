/*
 * Forwards a pointer click on this cost display to the OnPointerClick subscribers, passing itself,
 * but only while backgroundButton is interactable.
 */
using System;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UI_Cost_Interactable : UI_Cost, IPointerClickHandler
{
    public Button backgroundButton;

    public Action<UI_Cost_Interactable> OnPointerClick;

    void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
    {
        if (backgroundButton.interactable)
        {
            OnPointerClick?.Invoke(this);
        }
    }
}
