// Stand-in for UltimateWater (a Unity water renderer): the submersion states and the volume-subtract
// component, with nothing rendered.
namespace UltimateWater
{
    public enum SubmersionState
    {
        None,
        Partial,
        Full
    }

    public class WaterVolumeSubtract : UnityEngine.MonoBehaviour
    {
    }
}
