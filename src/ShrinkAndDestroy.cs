using UnityEngine;

/// <summary>
/// Shrinks its object over its lifetime and destroys it at the end.
/// </summary>
public class ShrinkAndDestroy : MonoBehaviour
{
    [SerializeField]
    private float lifeTime = 5f;

    private Vector3 startScale;

    public float LifeTime { get; private set; }

    private void Awake()
    {
        LifeTime = lifeTime;
        startScale = transform.localScale;
    }

    private void Update()
    {
        LifeTime -= Time.deltaTime;
        transform.localScale = startScale * Mathf.Clamp01(LifeTime / lifeTime);
        if (LifeTime <= 0f)
        {
            Destroy(gameObject);
        }
    }
}
