using UltimateWater;
using UnityEngine;

public enum ControllerType
{
    Ground,
    Water
}

/// <summary>
/// Moves the player; the camera's submersion and the controller type come from outside.
/// </summary>
public class PersonController : MonoBehaviour
{
    public bool IsMovementFree = true;
    public Vector3 externalVelocity;

    public SubmersionState CameraSubmersion { get; private set; }

    public ControllerType ControllerType { get; private set; }

    public void CameraSubmersionChanged(SubmersionState state)
    {
        CameraSubmersion = state;
    }

    public void SwitchControllerType(ControllerType type)
    {
        ControllerType = type;
    }
}
