/*
 * Changes the inventory asset during play and raises events so other parts react: countables are
 * added, merged by type and spent, skins and titles are added once, weapons are added without an
 * event, and the current skin per type can be set or read.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

[System.Serializable]
public class InventorySetter : MonoBehaviour
{
    [KeepValueOnTest]
    public Inventory inventory;

    public ExpGainSetter expGainSetter;

    public GameEvent onSkinAdded;
    public GameEvent onCountableChanged, onTitleAdded, onExpChanged;

    public StringVariable expType;

    private CountableUser newCountable;
    private int index;
    private int rootIndex, skinIndex;
    private CountableUser myCountable;

    public void AddCountable(Countable countable)
    {
         // Adding to an owned type sums counts, e.g. 10 plus 5 leaves one entry of 15; an unowned
         // type gets a new entry.
         index = inventory.countables.FindIndex(i => i.collectableType == countable.collectableType);

        if ( index >= 0)
        {
            inventory.countables[index].count += countable.count;
        }
        else
        {
            newCountable = new CountableUser(countable);
            inventory.countables.Add(newCountable);
        }
     
        onCountableChanged.Raise();

        // onExpChanged fires in addition to onCountableChanged when the added type is the
        // experience type.
        if(countable.collectableType == expType)
            onExpChanged.Raise();
    }

    public void AddCountable(CountableUser countableUser)
    {
        index = inventory.countables.FindIndex(i => i.collectableType == countableUser.collectableType);

        if (index >= 0)
        {
            inventory.countables[index].count += countableUser.count;
        }
        else
        {
            newCountable = new CountableUser(countableUser);
            inventory.countables.Add(newCountable);
        }

        onCountableChanged.Raise();

        if (countableUser.collectableType == expType)
            onExpChanged.Raise();
    }

    public void AddSkin(Skin skin)
    {
        // A skin whose type has no root creates a new root holding just that skin; an already
        // owned skin returns early without raising onSkinAdded.
        index = inventory.skinRoots.FindIndex(i => i.type == skin.skinType);

        if (index != -1)
        {
            if (inventory.skinRoots[index].skins.Contains(skin))
                return;

            inventory.skinRoots[index].skins.Add(skin);
        }
        else
        {
            var newSkinRoot = new SkinRoot(skin.skinType);
            newSkinRoot.skins.Add(skin);
            inventory.skinRoots.Add(newSkinRoot);
        }

        onSkinAdded.Raise();
    }

    public void AddTitle(Title title)
    {
        if (inventory.titles.Contains(title)) return;

        inventory.titles.Add(title);
        onTitleAdded.Raise();
    }

    public void AddWeapon(WeaponData weapon)
    {
       // Duplicates are ignored; unlike the other Add methods, no event is raised.
       index = inventory.weapons.FindIndex(i => i == weapon);

        if (index != -1)
            return;

        inventory.weapons.Add(weapon);
        
    }

    public void ChangeCurrentSkin(Skin skin)
    {
        // Precondition: the type's root and a skin of the same name must both be present, or a -1
        // index makes the list access throw.
        rootIndex = inventory.skinRoots.FindIndex(i => i.type == skin.skinType);

        skinIndex = inventory.skinRoots[rootIndex].skins.FindIndex(i => i.name == skin.name);

        inventory.skinRoots[rootIndex].current = inventory.skinRoots[rootIndex].skins[skinIndex];
    }

    public Skin GetCurrentSkin(StringVariable type)
    {
        rootIndex = inventory.skinRoots.FindIndex(i => i.type == type);

        if (rootIndex == -1)
            return null;
        return inventory.skinRoots[rootIndex].current;
    }

    public bool CheckCountableRequirement(Countable countable)
    {
       // Types are compared with StringVariable.EqualsByValue here, while the Add and Spend
       // methods compare with ==.
       myCountable =  inventory.countables.Find(i => StringVariable.EqualsByValue(i.collectableType, countable.collectableType));

        if (myCountable != null && myCountable.count >= countable.count)
        {
            return true;
        }
        return false;
    }

    public void SpendCountable(Countable countable)
    {
        myCountable = inventory.countables.Find(i => i.collectableType == countable.collectableType);
        // Precondition: the type must be owned, as CheckCountableRequirement verifies, or
        // myCountable is null and this throws. Reaching zero or below removes the entry, e.g. 15
        // minus 15 or 15 minus 20.
        myCountable.count -= countable.count;

        if (myCountable.count <= 0)
        {
            inventory.countables.Remove(myCountable);
        }

        onCountableChanged.Raise();
    }

    public void SpendCountable(CountableUser countable)
    {
        myCountable = inventory.countables.Find(i => i.collectableType == countable.collectableType);
        myCountable.count -= countable.count;

        if (myCountable.count <= 0)
        {
            inventory.countables.Remove(myCountable);
        }

        onCountableChanged.Raise();
    }
}
