/*
 * Opens the wardrobe menu when the local player interacts with a placed wardrobe block, and tells
 * the host through the Placeable_Wardrobe's network which player opened or closed it.
 * WardrobeMenu.wardrobeOpened records which block owns the open menu, so only that block's Update
 * listens for closing input. inputReleased starts false on opening and becomes true on the first
 * frame with none of the close buttons pressed, so the Interact press that opened the menu cannot
 * also close it.
 */
using UnityEngine;

public class Block_Wardrobe : Block, IRaycastable
{
    [SerializeField] private Placeable_Wardrobe placeableWardrobe;

    private CanvasHelper canvas;
    private bool inputReleased;

    protected override void Start()
    {
        base.Start();
        canvas = ComponentManager<CanvasHelper>.Value;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Closing is skipped while leaving the game, and happens only when this very wardrobe owns
        // the open wardrobe menu.
        if (hasBeenPlaced && !GameManager.IsLeavingGame)
        {
            if (CanvasHelper.ActiveMenu == MenuType.Wardrobe && WardrobeMenu.wardrobeOpened == this && canvas != null)
            {
                Close();
            }
        }
    }

    private void Update()
    {
        if (WardrobeMenu.wardrobeOpened != this)
        {
            return;
        }
        if (canvas != null && CanvasHelper.ActiveMenu == MenuType.Wardrobe)
        {
            // Cancel, Inventory and Interact all close the menu, but only after inputReleased has
            // been set.
            bool pressedButton = MyInput.GetButtonDown("Cancel") || MyInput.GetButtonDown("Inventory") || MyInput.GetButtonDown("Interact");
            if (inputReleased)
            {
                if (pressedButton)
                {
                    Close();
                }
            }
            else if (!pressedButton)
            {
                inputReleased = true;
            }
        }
    }

    void IRaycastable.OnIsRayed()
    {
        // The prompt is shown only for a placed block when no menu is open, the player is not
        // busy, a menu may be opened and the player is within use distance.
        if (!hasBeenPlaced || CanvasHelper.ActiveMenu != MenuType.None || PlayerItemManager.IsBusy || canvas == null || !canvas.CanOpenMenu || !Helper.LocalPlayerIsWithinDistance(transform.position, Player.UseDistance))
        {
            return;
        }
        canvas.displayTextManager.ShowText(Helper.GetTerm("Game/Open"), MyInput.Keybinds["Interact"].MainKey, 0, 0, true);
        if (MyInput.GetButtonDown("Interact"))
        {
            canvas.displayTextManager.HideDisplayTexts();
            canvas.OpenMenuCloseOther(MenuType.Wardrobe);
            WardrobeMenu.wardrobeOpened = this;
            placeableWardrobe.network.SendP2P(placeableWardrobe.network.HostID, new Message_NetworkBehaviour_ID_SteamID(Messages.Wardrobe_Open, placeableWardrobe.network.NetworkIDManager, placeableWardrobe.ObjectIndex, placeableWardrobe.network.GetLocalPlayer().steamID), Steamworks.EP2PSend.k_EP2PSendReliable, NetworkChannel.Channel_Game);
            // Reset so the close check waits for a frame without any close button press.
            inputReleased = false;
        }
    }

    void IRaycastable.OnRayEnter()
    {
    }

    void IRaycastable.OnRayExit()
    {
        if (hasBeenPlaced)
        {
            canvas.displayTextManager.HideDisplayTexts();
        }
    }

    /// <summary>
    /// Closes the menu locally and sends Wardrobe_Close with the local player's Steam ID to the
    /// host; Update and OnDestroy both call it.
    /// </summary>
    public void Close()
    {
        canvas.CloseMenu(MenuType.Wardrobe);
        placeableWardrobe.network.SendP2P(placeableWardrobe.network.HostID, new Message_NetworkBehaviour_ID_SteamID(Messages.Wardrobe_Close, placeableWardrobe.network.NetworkIDManager, placeableWardrobe.ObjectIndex, placeableWardrobe.network.GetLocalPlayer().steamID), Steamworks.EP2PSend.k_EP2PSendReliable, NetworkChannel.Channel_Game);
    }

    public override RGD Serialize_Save()
    {
        // Returns null when the block is not valid to serialize or has no buildable item.
        if (IsValidSerialization() && buildableItem != null)
        {
            return new RGD_Block(RGDType.Block, this);
        }
        return null;
    }
}
