/// <summary>
/// A network object known on every peer by its index.
/// </summary>
public class MonoBehaviour_ID_Network : MonoBehaviour_Network
{
    public uint ObjectIndex;
}
