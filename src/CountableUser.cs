/*
 * Serializable runtime counterpart of the Countable asset, plus a CountablesData table that gives
 * each countable type a sprite and an inventory visibility flag. CountableUser copies every
 * Countable field except the id, either from another CountableUser or from a Countable asset. The
 * two-argument constructors replace the copied count with a given one, so a stack can be split or
 * rebuilt with a new quantity.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

[System.Serializable]
public class CountableData
{
    public StringVariable countableType;
    public Sprite countableSprite;
    public bool showInInventory;
}

[CreateAssetMenu(menuName ="IOUtils/Data/CountablesData")]
public class CountablesData : ScriptableObject
{
    public List<CountableData> data;
}

[System.Serializable]
public class CountableUser 
{
    public StringVariable collectableType;
    public InventoryItemType itemType;
    public Sprite sprite;
    public string description;
    public ColorVariable displayColor;
    public bool stackable;
    public bool showInInventory;
    public int count;
    public float cooldown;

    [Header("Consumable")]
    public GameEvent onConsumeEvent;

    [Header("Buffer")]
    public List<Effect> effects;

    /// <summary>
    /// Leaves every field at its default: null references, zero count and cooldown, and false
    /// flags.
    /// </summary>
    public CountableUser()
    {

    }

    /// <summary>
    /// Field-by-field copy; the effects list and the referenced assets are shared with the source,
    /// not duplicated, so editing that list changes both items.
    /// </summary>
    public CountableUser(CountableUser countableUser)
    {
        collectableType = countableUser.collectableType;
        itemType = countableUser.itemType;
        sprite = countableUser.sprite;
        description = countableUser.description;
        displayColor = countableUser.displayColor;
        stackable = countableUser.stackable;
        count = countableUser.count;
        onConsumeEvent = countableUser.onConsumeEvent;
        effects = countableUser.effects;
        showInInventory = countableUser.showInInventory;
        cooldown = countableUser.cooldown;
    }

    public CountableUser (Countable countableUser)
    {
        collectableType = countableUser.collectableType;
        itemType = countableUser.itemType;
        sprite = countableUser.sprite;
        description = countableUser.description;
        displayColor = countableUser.displayColor;
        stackable = countableUser.stackable;
        count = countableUser.count;
        onConsumeEvent = countableUser.onConsumeEvent;
        effects = countableUser.effects;
        showInInventory = countableUser.showInInventory;
        cooldown = countableUser.cooldown;
    }

    /// <summary>
    /// Same copy as the one-argument form, except that the count comes from the argument. For
    /// example, copying a stack of 10 with 3 gives an item of 3 while the source keeps 10.
    /// </summary>
    public  CountableUser(CountableUser countableUser,int count)
    {
        collectableType = countableUser.collectableType;
        itemType = countableUser.itemType;
        sprite = countableUser.sprite;
        description = countableUser.description;
        displayColor = countableUser.displayColor;
        stackable = countableUser.stackable;
        this.count = count;
        onConsumeEvent = countableUser.onConsumeEvent;
        effects = countableUser.effects;
        showInInventory = countableUser.showInInventory;
        cooldown = countableUser.cooldown;
    }

    public CountableUser(Countable countableUser, int count)
    {
        collectableType = countableUser.collectableType;
        itemType = countableUser.itemType;
        sprite = countableUser.sprite;
        description = countableUser.description;
        displayColor = countableUser.displayColor;
        stackable = countableUser.stackable;
        this.count = count;
        onConsumeEvent = countableUser.onConsumeEvent;
        effects = countableUser.effects;
        showInInventory = countableUser.showInInventory;
        cooldown = countableUser.cooldown;
    }



}
