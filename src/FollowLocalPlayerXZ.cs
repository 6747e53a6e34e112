/*
 * Each frame, moves this object to the local player. Without areaBounds it copies only the
 * player's x and z and keeps its own height. With areaBounds it clamps the player's position into
 * the zone transform's local 0 to 1 box and moves there on all three axes.
 */
using UnityEngine;

public class FollowLocalPlayerXZ : MonoBehaviour
{
	[SerializeField]
	private AreaZone areaBounds;

	/// <summary>
	/// The field is static, so all instances share one cached player, looked up again only while it
	/// is null.
	/// </summary>
	private static Network_Player localPlayer;

	private void Update()
	{
        if (localPlayer == null)
        {
			localPlayer = ComponentManager<Network_Player>.Value;
		}
        if (localPlayer != null)
        {
            if (areaBounds == null)
            {
				Vector3 position = base.transform.position;
				Vector3 playerPosition = localPlayer.transform.position;
				position.x = playerPosition.x;
				position.z = playerPosition.z;
				base.transform.position = position;
			}
            else
            {
                // The player's position is converted to the zone transform's local space, clamped
                // per axis, then converted back. For example, local (1.4, -0.2, 0.5) becomes (1,
                // 0, 0.5).
                Vector3 boundedPosition = areaBounds.transform.InverseTransformPoint(localPlayer.transform.position);
                boundedPosition.x = Mathf.Clamp01(boundedPosition.x);
                boundedPosition.y = Mathf.Clamp01(boundedPosition.y);
                boundedPosition.z = Mathf.Clamp01(boundedPosition.z);
                boundedPosition = areaBounds.transform.TransformPoint(boundedPosition);
                base.transform.position = boundedPosition;
            }
        }
    }
}
