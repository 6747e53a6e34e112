/*
 * Estimates the object's speed each frame from how far its transform moved, and exposes it as a
 * 0–1 fraction of a serialized maximum.
 */
using UnityEngine;

public class VelocityCalculator : MonoBehaviour
{
    public float velocityMagnitude;
    [SerializeField] private float maxMagnitude;

    private Vector3 previousPosition;

    public float NormalizedVelocity
    {
        get { return Mathf.Clamp01(velocityMagnitude / maxMagnitude); }
    }

    private void Start()
    {
        previousPosition = transform.position;
    }

    private void Update()
    {
        Vector3 velocity = Vector3.zero;
        // With zero frame time, such as when time scale is 0, speed reads 0 rather than dividing
        // by zero.
        if (Time.deltaTime > 0)
        {
            velocity = (transform.position - previousPosition) / Time.deltaTime;
            velocityMagnitude = velocity.magnitude;
        }
        else
        {
            velocityMagnitude = 0;
        }

        // Updated every frame so each difference spans only one frame.
        previousPosition = transform.position;
    }
}
