/*
 * Periodically finds which configured zone contains the local player and exposes it as
 * CurrentRegion; ForceUpdate runs the same check at once through the registered instance.
 */
using UnityEngine;

/// <summary>
/// Checks on a timer which of its regions the local player stands in.
/// </summary>
public class RegionManager : MonoBehaviour
{
    [SerializeField]
    private AreaZone[] regions = new AreaZone[0];

    [SerializeField]
    private float updateInterval = 1f;

    private float timer;

    public AreaZone CurrentRegion { get; private set; }

    private void Awake()
    {
        ComponentManager<RegionManager>.Value = this;
    }

    private void Update()
    {
        timer += Time.deltaTime;
        if (timer >= updateInterval)
        {
            // Reset to zero rather than reduced by the interval, so leftover time is dropped.
            timer = 0f;
            UpdateRegion();
        }
    }

    /// <summary>
    /// Checks at once instead of waiting for the timer.
    /// </summary>
    public static void ForceUpdate()
    {
        RegionManager regionManager = ComponentManager<RegionManager>.Value;
        if (regionManager != null)
        {
            regionManager.UpdateRegion();
        }
    }

    private void UpdateRegion()
    {
        Network_Player localPlayer = ComponentManager<Network_Player>.Value;
        if (localPlayer == null)
        {
            return;
        }
        // Cleared first, so standing in no zone leaves it null.
        CurrentRegion = null;
        foreach (AreaZone region in regions)
        {
            // In the zone's local space the box spans 0 to 1 on each axis: (0.5, 0.2, 1.0) is
            // inside and (1.1, 0, 0) is not; the first containing zone wins.
            Vector3 point = region.transform.InverseTransformPoint(localPlayer.transform.position);
            if (point.x >= 0f && point.x <= 1f && point.y >= 0f && point.y <= 1f && point.z >= 0f && point.z <= 1f)
            {
                CurrentRegion = region;
                return;
            }
        }
    }
}
