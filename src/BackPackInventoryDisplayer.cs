/*
 * Redraws the backpack slots from the current pack: every slot is cleared, then pack entry i fills
 * slot i. Enabling the panel before GameStarted has been called does not redraw it.
 */
using System.Collections.Generic;
using UnityEngine;

public class BackPackInventoryDisplayer : MonoBehaviour
{
    public BackPackInterface backPackInterface;

    public List<InventorySlot> items;
    bool gameStarted;

    private void Awake()
    {
        gameStarted = false;
    }

    private void OnEnable()
    {
        if (gameStarted)
        {
            OnBackPackInventoryChanged();
        }
    }

    public void GameStarted()
    {
        gameStarted = true;
    }

    public void OnBackPackInventoryChanged()
    {
        for (int i = 0; i < items.Count; i++)
        {
            items[i].DisableSlot();
        }

        // Needs at least as many slots in items as the pack has entries.
        for (int i = 0; i < backPackInterface.currentPack.inventoryItems.Count; i++)
        {
            items[i].SetSlot(backPackInterface.currentPack.inventoryItems[i]);
        }
    }
}
