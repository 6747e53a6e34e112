using Steamworks;
using UnityEngine;

public class MonoBehaviour_Network : MonoBehaviour
{
    /// <summary>
    /// Handles a message from another peer; on the host, true sends it on to the others.
    /// </summary>
    public virtual bool Deserialize(Message_NetworkBehaviour msg, CSteamID remoteID)
    {
        return false;
    }
}
