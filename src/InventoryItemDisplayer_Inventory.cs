/*
 * Inventory detail panel. The backpack button appears only for Buffer items and the use button
 * only for Consumable items. Adding to the backpack first checks CanAddNewItem, then moves one
 * unit from the inventory to the backpack through two events. Using an item raises its consume
 * event and removes one unit. In both cases the panel hides once the shown count reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryItemDisplayer_Inventory : InventoryItemDisplayer
{
    public Button addToBackPack;
    public Button useItem;

    public GameEvent_CountableUser removeCountableFromInventory;
    public GameEvent_CountableUser addCountableToBackPack;

    public override void SetDropData(CountableUser newCountable)
    {
        base.SetDropData(newCountable);

        if(countable.itemType == InventoryItemType.Buffer)
        {
            addToBackPack.gameObject.SetActive(true);
        }
        else
        {
            addToBackPack.gameObject.SetActive(false);
        }

        if (countable.itemType == InventoryItemType.Consumable)
        {
            useItem.gameObject.SetActive(true);
        }
        else
        {
            useItem.gameObject.SetActive(false);
        }
    }

    public void OnAddToBackPackButton()
    {
        if(countable.count <= 0)
        {
            return;
        }

        // Refused when the backpack already holds two other types or this type is already at
        // maxCount. Nothing is removed in that case.
        if (!backPackInterface.CanAddNewItem(countable.collectableType))
        {
            return;
        }
        removeCountableFromInventory.Raise(new CountableUser(countable, 1));
        addCountableToBackPack.Raise(new CountableUser(countable, 1));

        if(countable.count <= 0)
        {
            DisplayerActivity(false);
        }
    }

    public void OnUseItem()
    {
        countable.onConsumeEvent.Raise();

        removeCountableFromInventory.Raise(new CountableUser(countable, 1));

        if(countable.count <= 0)
        {
            DisplayerActivity(false);
        }
    }
}
