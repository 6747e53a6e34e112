/*
 * Plays a configured animator parameter change each time a player manually interacts with the
 * tank. Also exposes two public methods that play the hatch-open and hatch-closed FMOD one-shot
 * sounds at this object's position.
 */
using FMODUnity;
using UnityEngine;

public class Tank_Listener_Animation : MonoBehaviour
{
    public Tank tank;
    public Animator animatorController;
	public AnimatorPropertySetting_Legit animationSettings;
	[SerializeField]
	[EventRef]
	private string eventEmitter_TankOpened;
	[SerializeField]
	[EventRef]
	private string eventEmitter_TankClosed;

	public void Start()
    {
		// Subscribed in Start and removed in OnDestroy, so the handler is not left on the tank
		// after this component is destroyed.
		this.tank.OnTankPlayerManualInteraction += this.TriggerAnim;
	}

    public void OnDestroy()
    {
        this.tank.OnTankPlayerManualInteraction -= this.TriggerAnim;
    }

	public void OnHatchOpened()
	{
		// The path comes from an EventRef field set in the inspector; the sound is played at this
		// object's current world position.
		RuntimeManager.PlayOneShotSafe(this.eventEmitter_TankOpened, base.transform.position);
	}

	public void OnHatchClosed()
	{
		RuntimeManager.PlayOneShotSafe(this.eventEmitter_TankClosed, base.transform.position);
	}

	void TriggerAnim()
    {
        // Only one animator call is made per interaction, chosen by propertyType. A trigger uses
        // just the parameter name, and any unlisted type does nothing.
        switch (animationSettings.propertyType)
        {
            case AnimatorPropertyType.Float:
                animatorController.SetFloat(animationSettings.parameterName, animationSettings.floatValue);
                break;
            case AnimatorPropertyType.Bool:
                animatorController.SetBool(animationSettings.parameterName, animationSettings.boolValue);
                break;
            case AnimatorPropertyType.Trigger:
                animatorController.SetTrigger(animationSettings.parameterName);
                break;
            case AnimatorPropertyType.Int:
                animatorController.SetInteger(animationSettings.parameterName, animationSettings.intValue);
                break;
            default:
                break;
        }
    }
}
