/*
 * Makes events from two trigger boxes, one for entering and one for exiting, call
 * RegionManager.ForceUpdate, whichever collider caused them.
 */
using UnityEngine;
public class TriggerForcedRegionUpdate : MonoBehaviour
{
    [SerializeField]
    private TriggerBoxAction enterAction;
    [SerializeField]
    private TriggerBoxAction exitAction;
    private void Start()
    {
        // Removing first keeps a second Start call from adding the handler twice.
        enterAction.OnTriggerAction -= ForceUpdate;
        exitAction.OnTriggerAction -= ForceUpdate;

        enterAction.OnTriggerAction += ForceUpdate;
        exitAction.OnTriggerAction += ForceUpdate;
    }
    private void OnDestroy()
    {
        // Detaching here stops the trigger boxes from calling into this destroyed component.
        enterAction.OnTriggerAction -= ForceUpdate;
        exitAction.OnTriggerAction -= ForceUpdate;
    }
    private void ForceUpdate(Collider collider)
    {
        RegionManager.ForceUpdate();
    }

}
