/*
 * Draws an editor gizmo line in lineColor from this object to target, and draws nothing when no
 * target is set.
 */
using UnityEngine;

public class Gizmo_LineDrawer : MonoBehaviour
{
	[SerializeField]
	private Transform target;

	[SerializeField]
	private Color lineColor = Color.green;

	public void OnDrawGizmos()
	{
		if (target == null)
		{
			return;
		}
		Gizmos.color = lineColor;
		Gizmos.DrawLine(base.transform.position, target.position);
	}
}
