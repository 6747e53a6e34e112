/*
 * A path node that links to its previous and next nodes and to an optional gateway node, whose own
 * gateway field can be pointed back at it. Selecting it in the editor draws these links.
 */
using UnityEngine;

public class Waypoint : MonoBehaviour
{
    public enum WayPointID {UNDEFINED = 0, VARUNA_BOSS_INNER = 1, VARUNA_BOSS_OUTER = 2};

    public Waypoint previous;
    public Waypoint next;
    public Waypoint gateway;
    public WaypointHandler waypointHandler;
    public WayPointID waypointID;
    
    /// <summary>
    /// Sets only the other node's back-link. Does nothing when no gateway is assigned.
    /// </summary>
    public void ConnectOtherWaypointAsGateway()
    {
        //this waypoint is now the gateway of the attached waypoint
        if (gateway != null)
            gateway.gateway = this;
    } 
    
    /// <summary>
    /// Returns false when the gateway is missing or has a different ID.
    /// </summary>
    public bool IsValidGateway(WayPointID ID)
    {
        if (gateway != null)
            if (gateway.waypointID == ID)
                return true;

        return false;
    }
    
    

    public void OnDrawGizmosSelected()
    {
        // The cube uses whatever gizmo colour is current, so it may take the last line colour.
        Gizmos.DrawCube(transform.position, new Vector3(0.5f, 0.5f, 0.5f));

        if (next != null)
        {
            Gizmos.color = Color.green;
            Gizmos.DrawLine(transform.position, next.transform.position);
        } 
        
        if (previous != null)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawLine(transform.position, previous.transform.position);
        }

        if (gateway != null)
        {
            Gizmos.color = Color.magenta;
            Gizmos.DrawLine(transform.position, gateway.transform.position);
        }
    }
    
}
