/*
 * Each frame copies a target's position plus an offset, optionally keeping its own height, and
 * optionally copies its rotation. Position writes go through the virtual SetPosition so subclasses
 * can attach extra work to each move.
 */
using UnityEngine;

public class FollowTransform : MonoBehaviour
{
	[SerializeField]
	private Transform target;

	[SerializeField]
	private Vector3 offsetFromTarget = Vector3.zero;

	[SerializeField]
	private bool followRotation;

	[SerializeField]
	private bool followPosition = true;

	[SerializeField]
	private bool followPositionY = true;

	private void Update()
	{
		if (target == null)
		{
			return;
		}
		if (followPosition)
		{
			Vector3 position = target.position;
			if (!followPositionY)
			{
				// With followPositionY off, the height comes from this object's current y, and
				// offsetFromTarget.y is still added to it.
				position.y = base.transform.position.y;
			}
			Vector3 targetPosition = position + offsetFromTarget;
			// Unchanged positions are skipped, so SetPosition and any subclass work run only on
			// frames when the object moves.
			if (base.transform.position != targetPosition)
			{
				SetPosition(targetPosition);
			}
		}
		if (followRotation && base.transform.rotation != target.rotation)
		{
			base.transform.rotation = target.rotation;
		}
	}

	protected virtual void SetPosition(Vector3 position)
	{
		base.transform.position = position;
	}
}
