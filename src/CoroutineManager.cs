using System.Collections;
using UnityEngine;

/// <summary>
/// Runs coroutines for objects that may not run their own.
/// </summary>
public class CoroutineManager : MonoBehaviour
{
    private static CoroutineManager singleton;

    public static CoroutineManager Singleton
    {
        get
        {
            if (singleton == null)
            {
                singleton = new GameObject("CoroutineManager").AddComponent<CoroutineManager>();
            }
            return singleton;
        }
    }

    public Coroutine AddCoroutine(IEnumerator routine)
    {
        return StartCoroutine(routine);
    }
}
