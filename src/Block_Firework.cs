/*
 * A placed firework block that the local player lights by interacting with it. The host decides
 * whether the fuse may be lit and relays the lighting to other peers, while a client only asks the
 * host and lights its fuse when a FireworkBlock_LightFuse message reaches Deserialize. Lighting
 * turns off the colliders, starts the fuse effects and schedules Launch after fuseTime seconds. On
 * the host, Launch fires a networked firework from the model's position and up direction in the
 * block's primary color, then removes the block five seconds later.
 */
using UnityEngine;

public class Block_Firework : Block, IRaycastable, IBlockPlaced
{
    [SerializeField] private float fuseTime = 2f;
    [SerializeField] private GameObject fireworkModel;
    [SerializeField] private ParticleSystem fuseParticle;
    public RotationComponent rotationComponent;
    [SerializeField] private FMODUnity.StudioEventEmitter emitter_fuse;

    private static DisplayTextManager displayTextManager;
    /// <summary>
    /// Set on the first LightFuse and never cleared here, so the interaction prompt stops appearing
    /// and the host refuses any second lighting.
    /// </summary>
    private bool hasBeenUsed;
    private Raft_Network network;
    /// <summary>
    /// Shared by all firework blocks and fetched lazily on the first host launch.
    /// </summary>
    private static Network_Player localPlayer;

    void IRaycastable.OnIsRayed()
    {
        if (hasBeenUsed || displayTextManager == null)
        {
            return;
        }
        displayTextManager.ShowText(Helper.GetTerm("Game/LaunchFirework"), MyInput.Keybinds["Interact"].MainKey, 0, 0);
        if (MyInput.GetButtonDown("Interact"))
        {
            // The message carries this block's ObjectIndex so receiving peers can route it to the
            // same block.
            Message_NetworkBehaviour_ID messageLaunchFirework = new Message_NetworkBehaviour_ID(Messages.FireworkBlock_LightFuse, network.NetworkIDManager, ObjectIndex);
            if (Raft_Network.IsHost)
            {
                // The host lights its own fuse first and sends the RPC to other peers only when
                // LightFuse accepted, so pressing again during the fuse sends nothing.
                bool success = LightFuse();
                if (success)
                {
                    network.RPC(messageLaunchFirework, Target.Other, Steamworks.EP2PSend.k_EP2PSendReliable, NetworkChannel.Channel_Game);
                }
            }
            else
            {
                // A client does not light its fuse here; the host validates the request and the
                // relayed message then lights it through Deserialize.
                network.SendP2P(network.HostID, messageLaunchFirework, Steamworks.EP2PSend.k_EP2PSendReliable, NetworkChannel.Channel_Game);
            }
            displayTextManager.HideDisplayTexts();
        }
    }

    void IRaycastable.OnRayEnter()
    {
    }

    void IRaycastable.OnRayExit()
    {
        if (displayTextManager != null)
        {
            displayTextManager.HideDisplayTexts();
        }
    }

    void IBlockPlaced.OnBlockPlacedInterface()
    {
        displayTextManager = ComponentManager<CanvasHelper>.Value.displayTextManager;
        network = ComponentManager<Raft_Network>.Value;
    }

    /// <summary>
    /// Returns false only on the host, when the block was already used or a Launch is still
    /// pending; on a client it always lights. Example: lit at t=0 with fuseTime 2, Launch runs at
    /// t=2.
    /// </summary>
    public bool LightFuse()
    {
        if (Raft_Network.IsHost)
        {
            if (hasBeenUsed || IsInvoking(nameof(Launch)))
            {
                return false;
            }
        }
        hasBeenUsed = true;
        SetOnOffColliderState(false);
        fuseParticle.Play();
        emitter_fuse.PlaySafe();
        Invoke(nameof(Launch), fuseTime);
        return true;
    }

    public override void SetInstanceColorAndPattern(SO_ColorValue primary, SO_ColorValue secondary, int paintSide, uint patternIndex)
    {
        // Secondary color, side and pattern are ignored: both color slots take the primary, the
        // side is fixed at 3 and the pattern at 0, which is why HasColor compares only the primary
        // color.
        base.SetInstanceColorAndPattern(primary, primary, 3, 0U);
    }

    public override bool HasColor(SO_ColorValue primary, SO_ColorValue secondary, int side, uint patternIndex)
    {
        return primary.IsSameColor(this.currentColorA);
    }

    private void RemoveBlock()
    {
        BlockCreator.RemoveBlockNetwork(this, null, true);
    }
    private void Launch()
    {
        fuseParticle.Stop();
        emitter_fuse.StopSafe();
        fireworkModel.SetActiveSafe(false);
        // Every peer hides the model, but only the host spawns the networked firework, so each
        // launch produces a single firework.
        if (Raft_Network.IsHost)
        {
            if (localPlayer == null)
            {
                localPlayer = ComponentManager<Network_Player>.Value;
            }
            // -1 is passed when the block has no color set.
            int colorIndex = this.currentColorA == null ? -1 : (int)this.currentColorA.uniqueColorIndex;
            localPlayer.FireworkHand.LaunchFireworkNetworked(fireworkModel.transform.position, fireworkModel.transform.up, false, colorIndex);
        }
        if (Raft_Network.IsHost)
        {
            // Removal is host-only and delayed five seconds after launch through the networked
            // RemoveBlockNetwork.
            Invoke(nameof(RemoveBlock), 5f);
        }
    }
    
    public override bool Deserialize(Message_NetworkBehaviour msg, Steamworks.CSteamID remoteID)
    {
        if (msg.Type == Messages.FireworkBlock_LightFuse)
        {
            return LightFuse();
        }
        return base.Deserialize(msg, remoteID);
    }

    public override RGD_Block GetBlockCreationData()
    {
        return new RGD_Block_Firework(RGDType.Block_Firework, this);
    }
}
