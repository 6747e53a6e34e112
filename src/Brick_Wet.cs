/*
 * A wet brick that dries over dryTimeSeconds after placement and can then be picked up. Only the
 * host advances the timer in Update; a client disables its Update on the first frame, and its
 * brick stays wet until OnFinishedDrying is called. OnFinishedDrying swaps in the dry mesh and, on
 * the host, sends Brick_Complete to other peers. Placed bricks register in
 * PlayerNetworkManager.allBricks and leave it when destroyed.
 */
using UnityEngine;

[RequireComponent(typeof(RaycastInteractable))]
public class Brick_Wet : Block, IRaycastable
{
    [SerializeField] private MeshFilter filter;
    [SerializeField] private Mesh dryMesh;
    public float dryTimeSeconds = 20f;
    public Cost pickup;
    private float timer;
    private PlayerNetworkManager playerNetworkManager;
    private Raft_Network network;
    private CanvasHelper canvas;


    public bool Complete
    {
        get
        {
            // True once the timer reaches dryTimeSeconds, which also gates the pickup prompt.
            return timer >= dryTimeSeconds;
        }
    }
    public float Timer
    {
        get
        {
            return timer;
        }
        set
        {
            timer = value;
        }
    }


    protected override void Awake()
    {
        base.Awake();
        // Update stays off until OnFinishedPlacement, so a brick never counts drying time before
        // it is placed.
        enabled = false;
    }

    public override void OnFinishedPlacement()
    {
        base.OnFinishedPlacement();
        enabled = true;
        // Drying always starts from zero on placement.
        timer = 0f;
        playerNetworkManager = ComponentManager<Network_Player>.Value.PlayerNetworkManager;
        network = ComponentManager<Raft_Network>.Value;
        canvas = ComponentManager<CanvasHelper>.Value;
        PlayerNetworkManager.allBricks.Add(this);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (PlayerNetworkManager.allBricks.Contains(this))
        {
            PlayerNetworkManager.allBricks.Remove(this);
        }
    }

    private void Update()
    {
        if (Raft_Network.IsHost)
        {
            if (!Complete)
            {
                // Example: with dryTimeSeconds 20 at 60 frames per second, about 1200 frames pass
                // before OnFinishedDrying runs.
                timer += Time.deltaTime;
                if (timer >= dryTimeSeconds)
                {
                    OnFinishedDrying();
                    return;
                }
            }
        }
        else
        {
            enabled = false;
        }
    }

    public void OnFinishedDrying()
    {
        // Clamping the timer to exactly dryTimeSeconds keeps Complete true and saves it as dry;
        // the null checks below cover calls made before OnFinishedPlacement set these fields.
        timer = dryTimeSeconds;
        enabled = false;
        filter.sharedMesh = dryMesh;
        if (network == null)
        {
            network = ComponentManager<Raft_Network>.Value;
        }
        if (playerNetworkManager == null)
        {
            playerNetworkManager = ComponentManager<Network_Player>.Value.PlayerNetworkManager;
        }
        if (Raft_Network.IsHost)
        {
            network.RPC(new Message_Brick(Messages.Brick_Complete, playerNetworkManager, ObjectIndex), Target.Other, Steamworks.EP2PSend.k_EP2PSendReliable, NetworkChannel.Channel_Game);
        }
    }

    public override RGD Serialize_Save()
    {
        return new RGD_Brick(RGDType.Block_Brick, this);
    }

    public void OnIsRayed()
    {
        // When not dry or out of reach, the prompt is hidden on every rayed frame.
        if (Complete && Helper.LocalPlayerIsWithinDistance(base.transform.position, Player.UseDistance))
        {
            // Set first so the localized PickUpX text can include the brick's item name.
            LocalizationParameters.itemX = pickup.item.settings_Inventory.DisplayName;
            canvas.displayTextManager.ShowText(Helper.GetTerm("Game/PickUpX", true), MyInput.Keybinds["Interact"].MainKey, 0, 0, true);
            if (MyInput.GetButtonDown("Interact"))
            {
                canvas.displayTextManager.HideDisplayTexts();
                Message_Brick message = new Message_Brick(Messages.Brick_Pickup, playerNetworkManager, ObjectIndex);
                if (Raft_Network.IsHost)
                {
                    network.RPC(message, Target.Other, Steamworks.EP2PSend.k_EP2PSendReliable, NetworkChannel.Channel_Game);
                    playerNetworkManager.PickupWetBrick(this);
                    return;
                }
                network.SendP2P(network.HostID, message, Steamworks.EP2PSend.k_EP2PSendReliable, NetworkChannel.Channel_Game);
                return;
            }
        }
        else
        {
            canvas.displayTextManager.HideDisplayTexts();
        }
    }

    public void OnRayEnter()
    {
    }

    /// <summary>
    /// Guarded because canvas is assigned only in OnFinishedPlacement.
    /// </summary>
    public void OnRayExit()
    {
        if (canvas != null && canvas.displayTextManager != null)
        {
            canvas.displayTextManager.HideDisplayTexts();
        }
    }
}
