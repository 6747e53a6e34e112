/*
 * Adds the GameObject of every Light under prefabTransform to objectArray, including the root and
 * only active ones by default. The list is never cleared, so repeated calls add duplicates.
 */
using System.Collections.Generic;
using UnityEngine;

public class FindObjectsOfTypeUnderPrefab : MonoBehaviour
{

    public Transform prefabTransform;
    public List<GameObject> objectArray;

    public void PopulateObjectArray()
    {
        foreach (Light light in prefabTransform.GetComponentsInChildren<Light>())
        {
            objectArray.Add(light.gameObject);
        }
    }
}
