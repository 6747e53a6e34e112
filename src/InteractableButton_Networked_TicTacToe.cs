using UnityEngine;

/// <summary>
/// One square of the board: the piece's renderer and mesh.
/// </summary>
public class InteractableButton_Networked_TicTacToe : MonoBehaviour
{
    public MeshRenderer renderer;
    public MeshFilter filter;
}
