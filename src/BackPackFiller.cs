/*
 * Reads the saved backpack file into the shared countableData, then rebuilds the backpack's items
 * by matching each saved type string to a countable in allData, and finally raises
 * backPackDataLoaded. FillBackPackData appends to the current pack without clearing it first.
 */
using UnityEngine;
using IOUtils;

public class BackPackFiller : BackPackIO
{
    public CollectableGameData allData;
    public GameEvent backPackDataLoaded;
    
    int index;

    public void FillBackPack()
    {
        SetHashList();
        FillBackPackData();

        backPackDataLoaded.Raise();
    }

    void SetHashList()
    {
        countableData = (TypeAndCountData)FileIO.ReadData(backPackPath);
    }

    public void FillBackPackData()
    {
        for (int i = 0; i < countableData.typeAndCountData.Count; i++)
        {
            // Each saved pair becomes a new CountableUser built from the matched countable and the
            // saved count.
            index = GetCountableIndex(countableData.typeAndCountData[i].type);
            // A type not found gives index -1 and is left out.
            if (index != -1)
                backPackInterface.currentPack.inventoryItems.Add(new CountableUser(allData.countables[index], countableData.typeAndCountData[i].count));
        }
    }

    /// <summary>
    /// Linear search by type string. It returns the first countable whose type value matches, or
    /// logs and returns -1 when none does.
    /// </summary>
    int GetCountableIndex(string type)
    {
        for (int i = 0; i < allData.countables.Count; i++)
        {
            if(allData.countables[i].collectableType.value == type)
            {
                return i;
            }
        }

        Debug.Log("<color=red>ERROR: BackPackFiller.GetCountableIndex() - Countable type couldnt find</color>");
        return -1;
    }
}
