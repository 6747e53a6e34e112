using UnityEngine;

public class FollowLocalPlayerXZ : MonoBehaviour
{
	[SerializeField]
	private AreaZone areaBounds;

	private static Network_Player localPlayer;

	private void Update()
	{
        if (localPlayer == null)
        {
			// The player is cached in a static field, so every instance shares the first non-null
			// value found.
			localPlayer = ComponentManager<Network_Player>.Value;
		}
        if (localPlayer != null)
        {
            if (areaBounds == null)
            {
				// Without bounds only X and Z follow the player; Y stays where it is.
				Vector3 position = base.transform.position;
				Vector3 position2 = localPlayer.transform.position;
				position.x = position2.x;
				position.z = position2.z;
				base.transform.position = position;
			}
            else
            {
                // Clamping the player's local coordinates to 0..1 keeps this object inside the
                // zone's unit box.
                Vector3 vector = areaBounds.transform.InverseTransformPoint(localPlayer.transform.position);
                // For example, a local x of 1.4 becomes 1 and -0.2 becomes 0.
                vector.x = Mathf.Clamp01(vector.x);
                vector.y = Mathf.Clamp01(vector.y);
                vector.z = Mathf.Clamp01(vector.z);
                vector = areaBounds.transform.TransformPoint(vector);
                base.transform.position = vector;
            }
        }
    }
}
