/*
 * Tracks one open menu in the static ActiveMenu, and Awake resets it to None. Opening a menu
 * replaces whatever was open. Closing clears it only if the named menu is the open one. Menus
 * cannot be opened while the chat field has focus.
 */
using UnityEngine;

/// <summary>
/// Keeps which menu is open, one at a time.
/// </summary>
public class CanvasHelper : MonoBehaviour
{
    public static MenuType ActiveMenu { get; private set; }

    public DisplayTextManager displayTextManager;

    public bool CanOpenMenu
    {
        get { return !ChatTextFieldController.IsChatWindowSelected; }
    }

    private void Awake()
    {
        ComponentManager<CanvasHelper>.Value = this;
        ActiveMenu = MenuType.None;
    }

    public void OpenMenuCloseOther(MenuType menu)
    {
        ActiveMenu = menu;
    }

    public void CloseMenu(MenuType menu)
    {
        // Closing a menu that is not the active one leaves the active menu open.
        if (ActiveMenu == menu)
        {
            ActiveMenu = MenuType.None;
        }
    }
}
