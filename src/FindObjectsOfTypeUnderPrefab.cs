using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FindObjectsOfTypeUnderPrefab : MonoBehaviour
{

    public Transform prefabTransform;
    public List<GameObject> objectArray;

    /// <summary>
    /// Adds the objects of all Lights under the prefab, including its own; calling it again adds
    /// them twice.
    /// </summary>
    public void PopulateObjectArray()
    {
        var thing = prefabTransform.GetComponentsInChildren<Light>().ToList();
        foreach (Light l in thing)
        {
            objectArray.Add(l.gameObject);
        }
    }
}
