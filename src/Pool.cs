/*
 * Holds one named pool's settings and, once PoolManager.InitializePools has run, its parent object
 * and instances.
 */
using System.Collections.Generic;

using UnityEngine;

public class Pool
{
    public GameObject parent;
    public string poolName;
    public GameObject prefab;
    public int poolSize;

    public List<GameObject> objects;

    public Pool(string poolName, GameObject prefab, int poolSize)
    {
        this.poolName = poolName;
        this.prefab = prefab;
        this.poolSize = poolSize;
    }
}
