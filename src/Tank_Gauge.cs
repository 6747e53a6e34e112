/*
 * Drives a gauge needle toward an angle that tracks a tank's fill level. Tank change events set a
 * target angle, and LateUpdate eases the needle toward it each frame. The whole-number tank amount
 * is also tracked, so that on the host OnGaugeUpdateAction fires only when that rounded value
 * changes.
 */
using System;
using UnityEngine;

public class Tank_Gauge : MonoBehaviour
{
	public Tank connectedTank;

    public Transform fuelGaugeMeter;
    private float fuelGaugeTargetAngle = 122;
    private float fuelGaugeCurrentAngle;
    [SerializeField]
    private float pointerMinAngle = 270f;
    [SerializeField]
    private float pointerMaxAngle;
    [SerializeField]
    private Axis rotationAxis = Axis.Z;

    [SerializeField]
    private int previouslySentFuelGaugeValue;

    public Action OnGaugeUpdateAction;

    private Vector3 startAngle;

    private void OnValidate()
    {
		if (connectedTank == null)
		{
            connectedTank = GetComponentInChildren<Tank>();
        }
    }

    void Awake()
    {
        startAngle = fuelGaugeMeter.localEulerAngles;
        // Both angles start at pointerMinAngle, which overrides the field initializer of 122, so
        // the needle begins at rest with no easing.
        fuelGaugeCurrentAngle = pointerMinAngle;
        fuelGaugeTargetAngle = fuelGaugeCurrentAngle;
        
        connectedTank.OnTankAmountChange += UpdateFuelGauge;
    }

    void LateUpdate()
    {
        LerpGauge();
    }

    private void LerpGauge()
    {
        if (fuelGaugeMeter == null)
            return;
        
        // Easing stops once the needle is within 0.1 degrees of the target, so a finished gauge no
        // longer writes its transform.
        if (Mathf.Abs(fuelGaugeCurrentAngle - fuelGaugeTargetAngle) > 0.1f)
        {
            // Each frame moves the needle a fraction deltaTime*3 of the remaining gap. At 60 fps
            // that is about 0.05, so a 180-degree gap closes by about 9 degrees on the first
            // frame.
            fuelGaugeCurrentAngle = Mathf.Lerp(fuelGaugeCurrentAngle, fuelGaugeTargetAngle, Time.deltaTime * 3);

            // Only the chosen axis is animated; the other two keep the angles captured in Awake.
            switch (rotationAxis)
            {
                case Axis.X:
                    fuelGaugeMeter.localEulerAngles = new Vector3(fuelGaugeCurrentAngle, startAngle.y, startAngle.z);
                    return;
                case Axis.Y:
                    fuelGaugeMeter.localEulerAngles = new Vector3(startAngle.x, fuelGaugeCurrentAngle, startAngle.z);
                    return;
                case Axis.Z:
                    fuelGaugeMeter.localEulerAngles = new Vector3(startAngle.x, startAngle.y, fuelGaugeCurrentAngle);
                    return;
                default:
                    return;
            }
        }
    }

    private void UpdateFuelGauge()
    {
        SetGaugeTargetAngle(connectedTank.NormalizedTankAmount);

        // previouslySentFuelGaugeValue is updated on every peer, but only the host raises
        // OnGaugeUpdateAction.
        if (IsCurrentGaugeValueDifferentFromPreviousSentValue(connectedTank.CurrentTankAmount))
        {
            previouslySentFuelGaugeValue = (int)Math.Round(connectedTank.CurrentTankAmount, 0);

            if (Raft_Network.IsHost && OnGaugeUpdateAction != null)
            {
                OnGaugeUpdateAction.Invoke();
            }
        }
    }

    public bool IsCurrentGaugeValueDifferentFromPreviousSentValue(float currentGaugeValue)
    {
        // Math.Round with zero digits rounds to nearest, with halves going to the even number: 3.4
        // gives 3, 3.6 gives 4, 2.5 gives 2.
        int roundedValue = (int)Math.Round(currentGaugeValue, 0);

        if (previouslySentFuelGaugeValue != roundedValue)
            return true;

        return false;
    }

    public void SetGaugeTargetAngle(float toValue)
    {
        // Maps a normalized fill of 0 to 1 onto pointerMinAngle to pointerMaxAngle.
        fuelGaugeTargetAngle = Helper.MapValue(0, 1, toValue, pointerMinAngle, pointerMaxAngle);
    }
}
