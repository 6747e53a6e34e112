using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts in an empty scene; objects are made the way a scene loads them.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        EngineHost.LoadEmptyScene();
        FMODUnity.RuntimeManager.OneShots.Clear();
    }

    /// <summary>A new object with T whose fields (name, value pairs) are set before it wakes.</summary>
    protected static T Make<T>(params object[] fields) where T : Component
    {
        GameObject gameObject = new GameObject(typeof(T).Name);
        gameObject.SetActive(false);
        T component = gameObject.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
        {
            component.Set((string)fields[i], fields[i + 1]);
        }
        gameObject.SetActive(true);
        return component;
    }

    protected static Transform At(float x, float y, float z)
    {
        Transform transform = new GameObject().transform;
        transform.position = new Vector3(x, y, z);
        return transform;
    }
}
