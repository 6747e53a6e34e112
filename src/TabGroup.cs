/*
 * Tracks the selected tab and raises OnNewTabOpen only when a different button opens; reopening
 * the current one does nothing.
 */
using System;
using UnityEngine;

public class TabGroup : MonoBehaviour
{
    public Action OnNewTabOpen;

    public TabButton SelectedTabButton { get; private set; }

    public void OpenTab(TabButton tabButton)
    {
        if (tabButton != SelectedTabButton)
        {
            SelectedTabButton = tabButton;
            OnNewTabOpen?.Invoke();
        }
    }
}
