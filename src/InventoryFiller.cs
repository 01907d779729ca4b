/*
 * Loads the inventory from disk: FillInventory reads the three saved data objects, then rebuilds
 * countables, skins and titles by matching each stored string against the master data in allData,
 * so the lists hold allData's own objects. Entries with no match are logged and dropped.
 * onInventoryDataLoaded is raised only after all three lists are rebuilt.
 */
using UnityEngine;

public class InventoryFiller : InventoryIO
{
    public CollectableGameData allData;

    public GameEvent onInventoryDataLoaded;

    /// <summary>
    /// Scratch values reused across loop iterations and methods; they carry nothing between calls.
    /// </summary>
    private int index;
    private Skin currentSkin;

    public void FillInventory()
    {
       
        // Must run first, because the Fill methods read skinData, countableData and titleData.
        SetHashLists();

        FillCountableData();
        FillSkinData();
        FillTitleData();

        onInventoryDataLoaded.Raise();
    }

    private void SetHashLists()
    {
        // A stored object of another type makes these casts throw; the paths come from the
        // inherited fields.
        skinData = (HashData)IOUtils.FileIO.ReadData(inventorySkinsPath);
        countableData = (TypeAndCountData)IOUtils.FileIO.ReadData(inventoryCountablesPath);
        titleData = (HashData_String)IOUtils.FileIO.ReadData(inventoryTitlesPath);
    }

    public void FillTitleData()
    {
        playerInventory.titles = new System.Collections.Generic.List<Title>();

        for (int i = 0; i < titleData.data.Count; i++)
        {
            index = GetTitleIndex(titleData.data[i]);

            // Stores the allData instance, so later reference comparisons against allData entries
            // match. A title not found gives index -1 and is left out.
            if (index != -1)
                playerInventory.titles.Add(allData.titles[index]);
        }
    }

    public void FillCountableData()
    {
        playerInventory.countables = new System.Collections.Generic.List<CountableUser>();

        for (int i = 0; i < countableData.typeAndCountData.Count; i++)
        {
            index = GetCountableIndex(countableData.typeAndCountData[i].type);

            // A type not found gives index -1 and is left out.
            if (index != -1)
                playerInventory.countables.Add(new CountableUser(allData.countables[index], countableData.typeAndCountData[i].count));
        }
    }

    public void FillSkinData()
    {
        for (int i = 0; i < playerInventory.skinRoots.Count; i++)
        {
            // Each root's list is replaced, not merged: roots whose type has no saved pairs end up
            // empty, saved types with no matching root are ignored, and the current skin is not
            // touched.
            playerInventory.skinRoots[i].skins = new System.Collections.Generic.List<Skin>();

            for (int j = 0; j < skinData.typeAndNames.Count; j++)
            {
                if (skinData.typeAndNames[j].type == playerInventory.skinRoots[i].type.value)
                {
                    currentSkin = FindSkin(skinData.typeAndNames[j].type, skinData.typeAndNames[j].name);

                    // Contains drops duplicate pairs from the file; a skin not found is left out.
                    if(currentSkin != null && !playerInventory.skinRoots[i].skins.Contains(currentSkin))
                    playerInventory.skinRoots[i].skins.Add(currentSkin);
                }
            }
        }
    }

    private Skin FindSkin(string type, string name)
    {
        // Returns the first skin whose root type and name both match; every root of that type is
        // searched before null is returned.
        for (int i = 0; i < allData.skinRoots.Count; i++)
        {
            if(allData.skinRoots[i].type.value == type)
            {
                for (int j = 0; j < allData.skinRoots[i].skins.Count; j++)
                {
                    if(allData.skinRoots[i].skins[j].skinName == name)
                    {
                        return allData.skinRoots[i].skins[j];
                    }
                }
            }
        }

        Debug.Log("ERROR: InventoryFiller.FindSkin()");
        return null;
    }

    private int GetCountableIndex(string type)
    {
        // Linear search returning the position in allData.countables, or -1 when no type value
        // matches.
        for (int i = 0; i < allData.countables.Count; i++)
        {
            if(allData.countables[i].collectableType.value == type)
            {
                return i;
            }
        }

        Debug.Log("<color=red>ERROR: InventoryFiller.GetCountableIndex() - Countable type couldnt find - Type: " + type + "</color>");
        return -1;
    }

    private int GetTitleIndex(string name)
    {
        for (int i = 0; i < allData.titles.Count; i++)
        {
            if ( allData.titles[i].title.value == name)
            {
                return i;
            }
        }

        Debug.Log("<color=red>ERROR: InventoryFiller.GetCountableIndex() - Countable type couldnt find</color>");
        return -1;
    }
}
