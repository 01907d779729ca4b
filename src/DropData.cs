/*
 * Describes a drop: its type, what happens to it when the player dies, whether it can be removed,
 * and the CountableUser item it carries. SetDropData copies another DropData into this one field
 * by field and chooses the count. SetInventoryPackData turns it into a non-removable
 * inventory-pack entry.
 */
using UnityEngine;

[System.Serializable]
public class DropData
{
    [Header("Drop Identifier")]
    public DropType type;
    public DropLoseCondition loseCondition;
    public bool removable;
    public CountableUser dropItem;
    public bool shine;

    [Header("Usage Type")]
    public EffectPack usageEffects;


    public DropData()
    {
        // Creates dropItem up front so SetDropData can write its fields.
        dropItem = new CountableUser();
    }

    public void SetDropData(DropData dropData, bool useDataCount)
    {
        type = dropData.type;
        
        loseCondition = dropData.loseCondition;
        removable = dropData.removable;
        shine = dropData.shine;

        dropItem.collectableType = dropData.dropItem.collectableType;
        dropItem.displayColor = dropData.dropItem.displayColor;
        dropItem.sprite = dropData.dropItem.sprite;
        dropItem.description = dropData.dropItem.description;
        dropItem.displayColor = dropData.dropItem.displayColor;
        dropItem.effects = dropData.dropItem.effects;
        dropItem.itemType = dropData.dropItem.itemType;
        dropItem.onConsumeEvent = dropData.dropItem.onConsumeEvent;
        dropItem.showInInventory = dropData.dropItem.showInInventory;
        dropItem.stackable = dropData.dropItem.stackable;

        // true keeps the source count, so picking up a stack of 4 keeps 4; false forces 1, as when
        // a death spills one drop per unit.
        if (useDataCount)
            dropItem.count = dropData.dropItem.count;
        else
            dropItem.count = 1;

        usageEffects = dropData.usageEffects;
    }

    public void SetInventoryPackData(CountableUser countableUser)
    {
        type = DropType.InventoryPack;
        loseCondition = DropLoseCondition.RemoveOnUsage;
        removable = false;
        // Replaces dropItem with the given entry and leaves shine and usageEffects unchanged.
        dropItem = countableUser;
    }
}
