/*
 * Estimates travel time from the tracked transform to a point. RecalculateEstimatedTime must store
 * the distance first, because the time step divides that stored distance by the speed.
 */
using UnityEngine;

public class EstimatedTimeToReachPoint : MonoBehaviour
{
	public Transform tracked;

	public float Distance;

	public float TimeBetweenObjects;

	public void RecalculateEstimatedTime(Vector3 toTarget, float movementSpeed)
	{
		UpdateDistanceBetween(toTarget);
		UpdateTimeBetween(movementSpeed);
	}

	private void UpdateDistanceBetween(Vector3 toTarget)
	{
		Distance = Vector3.Distance(tracked.position, toTarget);
	}

	private void UpdateTimeBetween(float movementSpeed)
	{
		// For example, 20 units at speed 4 gives 5. A speed of 0 gives infinity, or NaN if the
		// distance is also 0.
		TimeBetweenObjects = Distance / movementSpeed;
	}
}
