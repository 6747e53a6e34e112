using UnityEngine;

/// <summary>
/// Turns its transform with the mouse: around Y with the X axis, around X with the Y axis.
/// </summary>
public class MouseLook : MonoBehaviour
{
    public enum RotationAxes
    {
        MouseXAndY,
        MouseX,
        MouseY
    }

    public RotationAxes axes;
    public float sensitivity = 2f;
    public float rotationX;
    public float rotationY;

    private void Update()
    {
        if (axes != RotationAxes.MouseY)
        {
            rotationX += Input.GetAxis("Mouse X") * sensitivity;
        }
        if (axes != RotationAxes.MouseX)
        {
            rotationY += Input.GetAxis("Mouse Y") * sensitivity;
        }
        transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0f);
    }

    public void CopyXRotationToOther(MouseLook other)
    {
        other.rotationX = rotationX;
    }

    public void CopyYRotationToOther(MouseLook other)
    {
        other.rotationY = rotationY;
    }
}
