/*
 * Keeps an ObjectScaler in step with a tank by passing the tank's normalized amount to it each
 * time the amount changes.
 */
using UnityEngine;

public class Tank_GaugeObjectScaler : MonoBehaviour
{
    [SerializeField]
    private Tank tank;
    [SerializeField]
    private ObjectScaler objectScaler;

    void Awake()
    {
        // The handler is subscribed only when both references are set, and OnDestroy checks the
        // same condition before unsubscribing.
        if (tank != null && objectScaler != null)
        {
            tank.OnTankAmountChange += OnTankAmountChanged;
        }
    }

    private void OnDestroy()
    {
        if (tank != null && objectScaler != null)
        {
            tank.OnTankAmountChange -= OnTankAmountChanged;
        }
    }

    void OnTankAmountChanged()
    {
        objectScaler.SetNormalizedValue(tank.NormalizedTankAmount, false);
    }
}
