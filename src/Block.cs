/*
 * A placed building piece that every peer finds by its object index. BlockCreator registers the
 * block with the NetworkIDManager under the Block type, and OnDestroy removes that entry.
 * Finishing placement sets the placed flag and notifies every IBlockPlaced part. That flag decides
 * whether the block may be serialized, and saving writes its RGD_Block creation data. A remove
 * message from another peer destroys the block, and other message types go to the base handler.
 */
using System.Linq;
using Steamworks;
using UnityEngine;

/// <summary>
/// A placed building piece, known on every peer by its object index.
/// </summary>
public class Block : MonoBehaviour_ID_Network
{
    public bool hasBeenPlaced;
    public Item_Base buildableItem;
    public SO_ColorValue currentColorA;
    public SO_ColorValue currentColorB;

    protected virtual void Awake()
    {
    }

    protected virtual void Start()
    {
    }

    protected virtual void OnDestroy()
    {
        // The entry is removed under the same Block type that BlockCreator registered it with, so
        // lookups by this index stop finding a destroyed block.
        NetworkIDManager.RemoveNetworkID(this, typeof(Block));
    }

    public virtual void OnFinishedPlacement()
    {
        hasBeenPlaced = true;
        // GetComponentsInChildren also returns components on the block's own object, so an
        // IBlockPlaced on the block itself is notified too.
        foreach (IBlockPlaced placed in GetComponentsInChildren<IBlockPlaced>())
        {
            placed.OnBlockPlacedInterface();
        }
    }

    public void SetOnOffColliderState(bool state)
    {
        foreach (Collider collider in GetComponentsInChildren<Collider>())
        {
            collider.enabled = state;
        }
    }

    public virtual void SetInstanceColorAndPattern(SO_ColorValue primary, SO_ColorValue secondary, int paintSide, uint patternIndex)
    {
        currentColorA = primary;
        currentColorB = secondary;
    }

    public virtual bool HasColor(SO_ColorValue primary, SO_ColorValue secondary, int side, uint patternIndex)
    {
        // Only the two colors are compared. The side and pattern index are ignored, so blocks with
        // equal colors match whatever their pattern.
        return primary.IsSameColor(currentColorA) && secondary.IsSameColor(currentColorB);
    }

    /// <summary>
    /// A block that has not finished placement is never valid to serialize.
    /// </summary>
    public bool IsValidSerialization()
    {
        return hasBeenPlaced;
    }

    public virtual RGD_Block GetBlockCreationData()
    {
        return new RGD_Block(RGDType.Block, this);
    }

    public virtual RGD Serialize_Save()
    {
        return GetBlockCreationData();
    }

    public override bool Deserialize(Message_NetworkBehaviour msg, CSteamID remoteID)
    {
        // The block destroys itself and returns false without passing the message to the base
        // handler.
        if (msg.Type == Messages.BlockCreator_RemoveBlock)
        {
            Destroy(gameObject);
            return false;
        }
        return base.Deserialize(msg, remoteID);
    }
}
