/*
 * Draws a solid editor gizmo sphere of the chosen color and radius at this object's position.
 */
using UnityEngine;

public class Gizmo_SphereDrawer : MonoBehaviour
{
	[SerializeField]
	private Color color = Color.green;

	[SerializeField]
	private float radius = 1f;

	public void OnDrawGizmos()
	{
		Gizmos.color = color;
		Gizmos.DrawSphere(base.transform.position, radius);
	}
}
