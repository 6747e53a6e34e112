using FMODUnity;
using UnityEngine;

/// <summary>
/// A board of networked buttons where X and O pieces are toggled in turn, at most three of each.
/// </summary>
public class Block_TicTacToe : Block
{
    [SerializeField]
    private TicTacToe ticTacToe;

    [SerializeField]
    private Mesh mesh_X;

    [SerializeField]
    private Mesh mesh_O;

    private InteractableButton_Networked_TicTacToe[] buttons;

    [SerializeField, EventRef]
    private string soundTakePiece;

    [SerializeField, EventRef]
    private string soundDropPiece;

    public override void OnFinishedPlacement()
    {
        base.OnFinishedPlacement();
        // Registered only after placement and removed on destroy only if placed, so the two calls
        // stay paired.
        ticTacToe.ObjectIndex = SaveAndLoad.GetUniqueObjectIndex();
        NetworkIDManager.AddNetworkID(ticTacToe, typeof(TicTacToe));
        buttons = GetComponentsInChildren<InteractableButton_Networked_TicTacToe>();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (hasBeenPlaced)
        {
            NetworkIDManager.RemoveNetworkID(ticTacToe, typeof(TicTacToe));
        }
    }

    public bool InteractWithButton(int index)
    {
        if (index < 0 || index >= buttons.Length)
        {
            return false;
        }

        MeshRenderer buttonRenderer = buttons[index].renderer;
        // The renderer's enabled state is flipped at the end, so a hidden piece means this call is
        // placing one.
        bool isCurrentlyHidden = !buttonRenderer.enabled; // We are currently inverting this, so we want to know if it is currently not displayed
        if (isCurrentlyHidden)
        {
            int numberOfCurrentXPlaced = GetPlacedMeshCount(mesh_X);
            int numberOfCurrentOPlaced = GetPlacedMeshCount(mesh_O);
            if (IsFullOfPlacedBricks(numberOfCurrentXPlaced, numberOfCurrentOPlaced))
            {
                return false;
            }
            // X goes first: with equal counts an X is placed, with more X an O.
            Mesh meshToPlace = numberOfCurrentXPlaced > numberOfCurrentOPlaced ? mesh_O : mesh_X;
            buttons[index].filter.sharedMesh = meshToPlace;
        }
        if (isCurrentlyHidden)
        {
            RuntimeManager.PlayOneShot(soundDropPiece, transform.position);
        }
        else
        {
            RuntimeManager.PlayOneShot(soundTakePiece, transform.position);
        }

        buttonRenderer.enabled = isCurrentlyHidden;
        return true;
    }

    // Returns true if we can no longer place a X or O on the TicTacToe board
    // Returns false if we can place an X or O on the TicTacToe board
    public bool IsFullOfPlacedBricks()
    {
        int numberOfCurrentXPlaced = GetPlacedMeshCount(mesh_X);
        int numberOfCurrentOPlaced = GetPlacedMeshCount(mesh_O);
        return IsFullOfPlacedBricks(numberOfCurrentXPlaced, numberOfCurrentOPlaced);
    }

    // Returns true if we can no longer place a X or O on the TicTacToe board
    // Returns false if we can place an X or O on the TicTacToe board
    public bool IsFullOfPlacedBricks(int placedXes, int placedOes)
    {
        // Full means three of each; with fewer pieces on the board a new one can still go down.
        return placedXes == 3 && placedOes == 3;
    }

    public bool ShouldPlaceXNext()
    {
        int numberOfCurrentOPlaced = GetPlacedMeshCount(mesh_O);
        int numberOfCurrentXPlaced = GetPlacedMeshCount(mesh_X);

        return numberOfCurrentXPlaced <= numberOfCurrentOPlaced;
    }

    private int GetPlacedMeshCount(Mesh meshToCompare)
    {
        int count = 0;
        for (int i = 0; i < buttons.Length; i++)
        {
            // Hidden pieces are ignored even if their mesh matches.
            if (buttons[i].renderer.enabled && buttons[i].filter.sharedMesh == meshToCompare)
            {
                count++;
            }
        }
        return count;
    }

    public void RestoreRGD(RGD_Block_TicTacToe rgd)
    {
        if (rgd == null || buttons == null)
        {
            return;
        }
        // A length mismatch leaves the board as it is instead of applying part of the save.
        if (rgd.enabled.Length != buttons.Length)
        {
            // If this is true, this building is different than when we saved it
            // All savable children should not count toward this lenght.
            return;
        }
        for (int i = 0; i < rgd.enabled.Length; i++)
        {
            buttons[i].renderer.enabled = rgd.enabled[i];
            // A true entry restores X and false restores O, which hidden slots also get since
            // their saved flag stays false.
            buttons[i].filter.sharedMesh = rgd.meshType[i] ? mesh_X : mesh_O;
        }
    }

    public override RGD_Block GetBlockCreationData()
    {
        RGD_Block_TicTacToe rgd_Block_TicTacToe = new RGD_Block_TicTacToe(RGDType.Block_TicTacToe, this);
        rgd_Block_TicTacToe.meshType = new bool[buttons.Length];
        rgd_Block_TicTacToe.enabled = new bool[buttons.Length];

        for (int i = 0; i < buttons.Length; i++)
        {
            rgd_Block_TicTacToe.enabled[i] = buttons[i].renderer.enabled;
            if (rgd_Block_TicTacToe.enabled[i])
            {
                rgd_Block_TicTacToe.meshType[i] = buttons[i].filter.sharedMesh == mesh_X;
            }
        }
        return rgd_Block_TicTacToe;
    }

    public override RGD Serialize_Save()
    {
        return GetBlockCreationData();
    }
}
