/*
 * Holds the backpack's current item pack and raises onBackPackCurrentPackChanged after every add,
 * remove or replace. Items are matched by comparing their StringVariable type objects with ==.
 * CanAddNewItem is a separate check for callers to make before adding: the pack holds at most two
 * distinct types, and a type already present is refused once its count reaches maxCount.
 */
using System.Linq;
using UnityEngine;

public class BackPackInterface : MonoBehaviour
{
    public InventoryItemPack currentPack;
    public GameEvent onBackPackCurrentPackChanged;

    public int maxCount;

    int itemIndex;
    int dropIndex;

    private void Awake()
    {
        currentPack = new InventoryItemPack();
    }

    public bool CanAddNewItem(StringVariable countableType)
    {
        // The loop does not break, so when a type appears in several entries itemIndex ends at the
        // last of them.
        itemIndex = -1;
        for (int i = 0; i < currentPack.inventoryItems.Count; i++)
        {
            if(currentPack.inventoryItems[i].collectableType == countableType)
            {
                itemIndex = i;
            }
        }

        if (itemIndex == -1)
        {
            // Example: entries of types A, A and B make two distinct types, so a new type C is
            // refused, while more A or B is only checked against maxCount.
            if(currentPack.inventoryItems.Select(item => item.collectableType).Distinct().Count() >= 2)
            {
                return false;
            }
        }
        else
        {
            if(currentPack.inventoryItems[itemIndex].count >= maxCount)
            {
                return false;
            }
        }

        return true;
    }

    public void AddItemToPack(CountableUser countableUser)
    {
        // A stackable item merges its count into the first matching entry. A non-stackable item
        // always becomes its own entry, even when its type is already present.
        dropIndex = GetDropIndex(countableUser.collectableType);
        if (dropIndex != -1)
        {
            if (countableUser.stackable)
            {
                currentPack.inventoryItems[dropIndex].count += countableUser.count;
            }
            else
            {
                currentPack.inventoryItems.Add(countableUser);
            }
        }
        else
        {
            currentPack.inventoryItems.Add(countableUser);
        }

        onBackPackCurrentPackChanged.Raise();
    }

    public void RemoveItemFromPack(CountableUser countableUser)
    {
        dropIndex = GetDropIndex(countableUser.collectableType);
        // Removes exactly one unit from the first entry of the type, whatever count is passed, and
        // drops the entry at zero. The type must be present, since an index of -1 would be out of
        // range.
        currentPack.inventoryItems[dropIndex].count -= 1;

        if (currentPack.inventoryItems[dropIndex].count == 0)
        {
            currentPack.inventoryItems.RemoveAt(dropIndex);
        }

        onBackPackCurrentPackChanged.Raise();
    }

    public void SetItemPack(InventoryItemPack inventoryItemPack)
    {
        // Replaces the pack object itself, so code still holding the old pack keeps the old list.
        currentPack = inventoryItemPack;
        onBackPackCurrentPackChanged.Raise();
    }
        

    int GetDropIndex(StringVariable dropType)
    {
        for (int i = 0; i < currentPack.inventoryItems.Count; i++)
        {
            if(currentPack.inventoryItems[i].collectableType == dropType)
            {
                return i;
            }
        }

        return -1;
    }
}
