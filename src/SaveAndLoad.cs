using System;
using System.Linq;
using UnityEngine;

public class SaveAndLoad : MonoBehaviour
{
    /// <summary>
    /// Raised once, the first frame after the world's objects have started.
    /// </summary>
    public static event Action LoadComplete;

    private static uint lastObjectIndex;
    private bool loaded;

    private void Awake()
    {
        LoadComplete = null;
    }

    private void Update()
    {
        if (!loaded)
        {
            loaded = true;
            LoadComplete?.Invoke();
        }
    }

    /// <summary>
    /// An index that no object in the scene has yet.
    /// </summary>
    public static uint GetUniqueObjectIndex()
    {
        MonoBehaviour_ID_Network[] objects = FindObjectsOfType<MonoBehaviour_ID_Network>();
        do
        {
            lastObjectIndex++;
        }
        while (objects.Any(o => o.ObjectIndex == lastObjectIndex));
        return lastObjectIndex;
    }
}
