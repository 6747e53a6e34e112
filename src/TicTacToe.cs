/// <summary>
/// The board's network object.
/// </summary>
public class TicTacToe : MonoBehaviour_ID_Network
{
}
