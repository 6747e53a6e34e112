using UnityEngine;

public static class ExtensionMethods
{
    /// <summary>
    /// Sets the state only when it differs, so no enable or disable runs for nothing.
    /// </summary>
    public static void SetActiveSafe(this GameObject gameObject, bool active)
    {
        if (gameObject.activeSelf != active)
        {
            gameObject.SetActive(active);
        }
    }

    public static void SetParentSafe(this Transform transform, Transform parent)
    {
        if (transform.parent != parent)
        {
            transform.SetParent(parent);
        }
    }
}
