/*
 * Wraps a single physics raycast. The ray, its length and the last hit are kept together so later
 * calls can draw the ray, measure to the hit point or turn the hit distance into a 0 to 1 value.
 */
using UnityEngine;

public class CustomRay
{
	public Ray ray;

	public RaycastHit hit;

	public float rayLenght;

	public CustomRay(float p_raylenght)
	{
		rayLenght = p_raylenght;
	}

    public CustomRay(float p_raylenght, Ray ray)
    {
        rayLenght = p_raylenght;
        this.ray = ray;
    }

	public float HitNormalInfo
	{
		get
		{
			// With no collider hit this returns 1. Otherwise a hit at 2.5 on a ray of length 10
			// gives 1 - 0.25 = 0.75.
			if (!hit.collider)
			{
				return 1f;
			}
			return 1f - Mathf.Clamp01(hit.distance / rayLenght);
		}
	}

	public bool DoRay(LayerMask obstructionLayer)
	{
		return Physics.Raycast(ray, out hit, rayLenght, obstructionLayer);
	}

    /// <summary>
    /// The passed ray is cast instead of the stored one, and the stored ray field stays unchanged
    /// while hit is overwritten.
    /// </summary>
    public bool DoRay(LayerMask obstructionLayer, Ray ray)
    {
        return Physics.Raycast(ray, out hit, rayLenght, obstructionLayer);
    }

    public void DebugRay()
	{
		Debug.DrawRay(ray.origin, ray.direction * rayLenght, hit.collider ? Color.red : Color.green);
	}

	public float GetDistanceToHitPointFrom(Vector3 point)
	{
		return Vector3.Distance(point, hit.point);
	}

	public float HitNormalDistance()
	{
		return 1f - Mathf.Clamp01(hit.distance / rayLenght);
	}

	public float HitNormalDistance(float overriddenRayLenght)
	{
		return 1f - Mathf.Clamp01(hit.distance / overriddenRayLenght);
	}
}
