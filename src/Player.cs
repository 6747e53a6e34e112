using UnityEngine;

/// <summary>
/// On the local player: each frame the look ray from the main camera finds the IRaycastable it
/// points at, and tells it when the look enters, stays and leaves.
/// </summary>
public class Player : MonoBehaviour
{
    public static float UseDistance = 3f;

    private IRaycastable rayedObject;

    private void Update()
    {
        IRaycastable target = null;
        Transform eye = Camera.main.transform;
        if (Physics.Raycast(new Ray(eye.position, eye.forward), out RaycastHit hit, UseDistance, ~0))
        {
            target = hit.collider.GetComponentInParent<IRaycastable>();
        }
        if (target != rayedObject)
        {
            if (rayedObject != null)
            {
                rayedObject.OnRayExit();
            }
            rayedObject = target;
            rayedObject?.OnRayEnter();
        }
        rayedObject?.OnIsRayed();
    }
}
