/*
 * Fills the inventory grid with the player's visible countables. On login it creates minRowCount
 * rows and fills the grid, and later enables refill it. Each fill collects the existing slots and
 * adds rows when there are fewer slots than countables. It then clears every slot and places the
 * shown items with a nonzero count into consecutive slots.
 */
using UnityEngine;

public class InventoryUISetter : MonoBehaviour
{
    public Inventory playerInventory;

    public GameObject parentObject; // inventorysViewport
    public GameObject rowObject;

    [ReadOnly] public InventorySlot[] existsSlots;

    public int columnCount;
    public int minRowCount;

    bool logined;

    int diff;
    CountableData currentCheckData;
    int currentSlot;

    public void OnLogin()
    {
        logined = true;
        InstantiateRows();
        SetInventory();
    }

    private void OnEnable()
    {
        if (logined)
        {
            SetInventory();
        }
    }

    void InstantiateRows()
    {
        for (int i = 0; i < minRowCount; i++)
        {
            Instantiate(rowObject, parentObject.transform);
        }
    }

    public void SetInventory()
    {
        currentSlot = 0;

        existsSlots = parentObject.GetComponentsInChildren<InventorySlot>();
        diff = existsSlots.Length - playerInventory.countables.Count;

        if (diff < 0)
        {
            // Example: 12 countables and 8 slots give a diff of -4. With columnCount 4 this adds
            // 4/4+1 = 2 rows, so there are always at least enough slots.
            for (int i = 0; i < (-diff / columnCount) + 1; i++)
            {
                Instantiate(rowObject, parentObject.transform);
            }
            existsSlots = parentObject.GetComponentsInChildren<InventorySlot>();
        }

        for (int i = 0; i < existsSlots.Length; i++)
        {
            existsSlots[i].DisableSlot();
        }

        for (int i = 0; i < playerInventory.countables.Count; i++)
        {
            if (!playerInventory.countables[i].showInInventory || playerInventory.countables[i].count == 0)
            {
                // A hidden or empty item cancels the increment that follows, so the next shown
                // item takes the same slot and no gaps appear.
                currentSlot--;
            }
            else
            {
                existsSlots[currentSlot].SetSlot(playerInventory.countables[i]);
            }
            currentSlot++;
        }
    }
}
