// Stand-in for EZCameraShake (a Unity camera-shake package): the component that a camera carries,
// switched on and off; it shakes nothing here.
namespace EZCameraShake
{
    public class CameraShaker : UnityEngine.MonoBehaviour
    {
    }
}
