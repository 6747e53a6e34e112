/*
 * One square of a tic-tac-toe board, driven by the local player's look ray. Each frame the ray is
 * on it, a press of Interact counts only if the board is placed and the player is within use
 * distance. The square's index is its position among the board's squares. The host applies the
 * press itself and sends it to the others only if the board accepts it. A client sends the press
 * to the host instead.
 */
using System;
using UnityEngine;

/// <summary>
/// One square of the board: the piece's renderer and mesh. Interact presses it on a placed board;
/// a client only asks the host.
/// </summary>
public class InteractableButton_Networked_TicTacToe : MonoBehaviour, IRaycastable
{
    public MeshRenderer renderer;
    public MeshFilter filter;

    public void OnIsRayed()
    {
        Block_TicTacToe board = GetComponentInParent<Block_TicTacToe>();
        if (board.hasBeenPlaced && Helper.LocalPlayerIsWithinDistance(transform.position, Player.UseDistance) && MyInput.GetButtonDown("Interact"))
        {
            Raft_Network network = ComponentManager<Raft_Network>.Value;
            // The index means the same square on every peer only while the board's squares are in
            // the same child order.
            int index = Array.IndexOf(board.GetComponentsInChildren<InteractableButton_Networked_TicTacToe>(), this);
            Message_TicTacToe message = new Message_TicTacToe(Messages.TicTacToe_Interact, network.NetworkIDManager, board.GetComponentInChildren<TicTacToe>().ObjectIndex, index);
            if (Raft_Network.IsHost)
            {
                // A rejected press is not sent, so the other peers see only the moves the board
                // accepted.
                if (board.InteractWithButton(index))
                {
                    network.RPC(message, Target.Other, Steamworks.EP2PSend.k_EP2PSendReliable, NetworkChannel.Channel_Game);
                }
            }
            else
            {
                // The client changes nothing locally and leaves the press to the host.
                network.SendP2P(network.HostID, message, Steamworks.EP2PSend.k_EP2PSendReliable, NetworkChannel.Channel_Game);
            }
        }
    }

    public void OnRayEnter()
    {
    }

    public void OnRayExit()
    {
    }
}
