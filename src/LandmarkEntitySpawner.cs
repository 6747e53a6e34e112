using UnityEngine;

public class LandmarkEntitySpawner : MonoBehaviour
{
    [SerializeField] private GameObject entityPrefab;

    private GameObject spawnedEntity;

    /// <summary>
    /// A spawner whose entity is gone has not spawned.
    /// </summary>
    public bool HasSpawned
    {
        get { return spawnedEntity != null; }
    }

    public void ManuallySpawn()
    {
        spawnedEntity = Instantiate(entityPrefab, transform.position, transform.rotation, null);
    }
}
