using System.Linq;
using UnityEngine;

public class SaveAndLoad : MonoBehaviour
{
    private static uint lastObjectIndex;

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
