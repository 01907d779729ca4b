/*
 * Saves the backpack by turning each pack entry into a pair of type string and count, then writing
 * the list to backPackPath. On first login it writes the current pack and raises
 * backPackInitialized.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using IOUtils;

public class BackPackStorer : BackPackIO
{
    public GameEvent backPackInitialized;

    public void StoreBackPackData()
    {
        // A new object on every save, so the file holds only the current entries.
        countableData = new TypeAndCountData();

        countableData.typeAndCountData = new List<TypeAndCount>();

        for (int i = 0; i < backPackInterface.currentPack.inventoryItems.Count; i++)
        {
            countableData.typeAndCountData.Add(new TypeAndCount(backPackInterface.currentPack.inventoryItems[i].collectableType.value, backPackInterface.currentPack.inventoryItems[i].count));

        }

        FileIO.WriteData(backPackPath, countableData);
    }

    public void OnFirstLogin()
    {
        StoreBackPackData();
        backPackInitialized.Raise();
        Debug.Log("BackPack Initialized");
    }
}
