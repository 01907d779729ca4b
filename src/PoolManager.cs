/*
 * Pre-creates inactive copies of each configured prefab and hands them out by pool name; an object
 * counts as free exactly while it is inactive.
 */
using System.Collections.Generic;

using UnityEngine;

public class PoolManager : MonoBehaviour
{
    public List<Pool> pools;
    public void InitializePools()
    {
        for (int i = 0; i < pools.Count; ++i)
        {
            // Each pool gets a new, empty parent object named after it; objects must already be a
            // list, because the loop only appends to it.
            pools[i].parent = new GameObject(pools[i].poolName);
            for (int j = 0; j < pools[i].poolSize; ++j)
            {
                GameObject tempObject = Instantiate(pools[i].prefab, pools[i].parent.transform);
                tempObject.SetActive(false);
                pools[i].objects.Add(tempObject);
            }
        }
    }
    public GameObject Spawn(string poolName)
    {
        Pool selectedPool = GetPoolByName(poolName);
        for (int i = 0; i < selectedPool.objects.Count; ++i)
        {
            // The object is returned still inactive, so the caller has to activate it or the next
            // Spawn returns the same one; null means every object is in use.
            if (selectedPool.objects[i].activeSelf == false)
            {
                return selectedPool.objects[i];
            }
        }
        Debug.Log("No object available");
        return null;
    }
    public void Despawn(GameObject obje)
    {
        // Despawning only deactivates the object, which makes it available to Spawn again.
        obje.SetActive(false);
    }
    private Pool GetPoolByName(string poolName)
    {
        for (int i = 0; i < pools.Count; ++i)
        {
            if (pools[i].poolName == poolName)
            {
                return pools[i];
            }
        }
        Debug.Log("ERROR: PoolManager.Spawn() - Unknown pool name");
        return null;
    }
}
