/// <summary>
/// Index-addressed wardrobe object; caches the registered network in Awake.
/// </summary>
public class Placeable_Wardrobe : MonoBehaviour_ID_Network
{
    public Raft_Network network;

    private void Awake()
    {
        network = ComponentManager<Raft_Network>.Value;
    }
}
