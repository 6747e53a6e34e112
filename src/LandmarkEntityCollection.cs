/*
 * Returns, as a new list, the spawners whose entity does not exist, including those whose entity
 * was destroyed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LandmarkEntityCollection : MonoBehaviour
{
    public LandmarkEntitySpawner[] spawners = new LandmarkEntitySpawner[0];

    public List<LandmarkEntitySpawner> GetSpawnersWhichHaventSpawned()
    {
        return spawners.Where(spawner => !spawner.HasSpawned).ToList();
    }
}
