/*
 * Backpack detail panel whose put-back button moves one unit of the shown item from the backpack
 * to the inventory through two events. It hides the panel once the count reaches zero, which
 * happens only if a listener lowers this same object's count.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryItemDisplayer_BackPack : InventoryItemDisplayer
{
    public Button putBackToInventory;
    public GameEvent_CountableUser removeCountableFromBackPack;
    public GameEvent_CountableUser addCountableToInventory;

    public void OnPutBackButton()
    {
        if(countable.count <= 0)
        {
            return;
        }

        removeCountableFromBackPack.Raise(new CountableUser(countable, 1));
        addCountableToInventory.Raise(new CountableUser(countable, 1));

        if(countable.count <= 0)
        {
            DisplayerActivity(false);
        }
    }
}
