/*
 * A container variant that holds a serialized list of spawn-point transforms and keeps the base
 * start-up.
 */
using System.Collections.Generic;
using UnityEngine;
using Steamworks;

public class Container_PreSpawn : Container
{
    [SerializeField] private List<Transform> spawnPoints = new List<Transform>();

    protected override void Start()
    {
        base.Start();

        for (int i = 0; i < spawnPoints.Count; i++)
        {

        }
    }
}
