/// <summary>
/// Empty marker component; Unity adds the required UltimateWater WaterVolumeSubtract when this is
/// attached.
/// </summary>
[UnityEngine.RequireComponent(typeof(UltimateWater.WaterVolumeSubtract))]
public class WaterVolumeSubtract_Raft : UnityEngine.MonoBehaviour
{
}
