using UnityEngine;

/// <summary>
/// Scales its object between a smallest and a largest scale.
/// </summary>
public class ObjectScaler : MonoBehaviour
{
    [SerializeField] private Vector3 minScale = Vector3.zero;
    [SerializeField] private Vector3 maxScale = Vector3.one;
    [SerializeField] private float scaleSpeed = 1f;

    private Vector3 targetScale;

    private void Awake()
    {
        targetScale = transform.localScale;
    }

    private void Update()
    {
        transform.localScale = Vector3.Lerp(transform.localScale, targetScale, Time.deltaTime * scaleSpeed);
    }

    /// <summary>
    /// At once, or over the next frames.
    /// </summary>
    public void SetNormalizedValue(float value, bool instant)
    {
        targetScale = Vector3.Lerp(minScale, maxScale, value);
        if (instant)
        {
            transform.localScale = targetScale;
        }
    }
}
