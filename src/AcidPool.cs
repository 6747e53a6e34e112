/*
 * Triggers the sound emitter's queued event once, the first time the damage area's remaining
 * lifetime drops below 1; the stoppedSound flag blocks any repeat.
 */
using UnityEngine;

public class AcidPool : MonoBehaviour
{
    public ShrinkAndDestroy damageAreaShrink;
    public ShrinkAndDestroy particleShrink;
    [SerializeField] private FMODUnity.StudioEventEmitter emitter = default;

    private bool stoppedSound;

    public void Update()
    {
        if (!stoppedSound && emitter != null && damageAreaShrink != null && damageAreaShrink.LifeTime < 1)
        {
            stoppedSound = true;
            emitter.TriggerQue();
        }
    }
}
