/*
 * Saves the player inventory to disk: each Store method rebuilds one of the inherited data objects
 * from playerInventory and writes it to its path. OnFirstLogin resets the inventory to a starting
 * state, saves all three files, then raises onInventoryInitialized so listeners act only after the
 * files are written.
 */
using System.Collections.Generic;
using UnityEngine;

public class InventoryDataStorer : InventoryIO
{
    /// <summary>
    /// First Login means creating new data files.
    /// If there is any data for inventory, first login doesnt call.
    /// </summary>
    public GameEvent onInventoryInitialized;

    public void StoreSkinData()
    {
        skinData = new HashData();

        skinData.typeAndNames = new List<TypeAndName>();
        
        // Flattens every skin root into one list of type and name pairs; InventoryFiller regroups
        // them by type when loading.
        for (int i = 0; i < playerInventory.skinRoots.Count; i++)
        {
            for (int j = 0; j < playerInventory.skinRoots[i].skins.Count; j++)
            {
                skinData.typeAndNames.Add(new TypeAndName(playerInventory.skinRoots[i].skins[j].skinType, playerInventory.skinRoots[i].skins[j].skinName));
            }
        }



        IOUtils.FileIO.WriteData(inventorySkinsPath, skinData);
    }

    public void StoreTitleData()
    {
        titleData = new HashData_String();
        titleData.data = new List<string>();

        for (int i = 0; i < playerInventory.titles.Count; i++)
        {
            titleData.data.Add(playerInventory.titles[i].title.value);
        }

        IOUtils.FileIO.WriteData(inventoryTitlesPath, titleData);
    }    
    
    public void StoreCountableData()
    {
        countableData = new TypeAndCountData();
        countableData.typeAndCountData = new List<TypeAndCount>();

        for (int i = 0; i < playerInventory.countables.Count; i++)
        {
            // Only the type's string value and the count are kept; loading matches that string
            // back to master data.
            countableData.typeAndCountData.Add(new TypeAndCount(playerInventory.countables[i].collectableType.value, playerInventory.countables[i].count));
        }

        IOUtils.FileIO.WriteData(inventoryCountablesPath, countableData);
    }

    /// <summary>
    /// It will be call when the player is not logged yet.
    /// </summary>
    public void OnFirstLogin()
    {
        playerInventory.countables = new List<CountableUser>();
        playerInventory.titles = new List<Title>();
        //SKINS

        for (int i = 0; i < playerInventory.skinRoots.Count; i++)
        {
            // Keeps only the first skin of each root as the starting skin; a root with no skins
            // stays empty.
            while(playerInventory.skinRoots[i].skins.Count > 1)
            {
                playerInventory.skinRoots[i].skins.RemoveAt(1);
            }
        }

        //SAVE
        StoreSkinData();
        StoreTitleData();
        StoreCountableData();

        onInventoryInitialized.Raise();
    }

}
