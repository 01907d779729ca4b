/*
 * Shows the current BackPack in a fixed set of slots created in Awake and redraws them whenever
 * that backpack raises EOnSetBackPack. Slot use and drop buttons are routed back to the backpack's
 * ConsumeItem and RemoveItem. At game end it saves the inventory pack through BackPackInterface,
 * credits end-of-game drops to InventorySetter scaled by boosters, and detaches.
 */
using System.Collections.Generic;
using IOUtils;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BackPackUI : MonoBehaviour
{
    public IntVariable slotCount;
    public Transform backPackParentUI;
    public GameObject slotDisplayer;

    private List<SlotDisplayer> slotDisplayers;

    [ReadOnly] public BackPack currentBackPack;
    [ReadOnly] public Player player;

    public InventorySetter inventorySetter;
    public BackPackInterface backPackInterface;
    public BoosterManager boosterManager;

    private GameObject curSlot;
    private SlotDisplayer curSlotDisplayer;

    private int rewardCoef;
    
    private void Awake()
    {
        slotDisplayers = new List<SlotDisplayer>();
        // Slots are created once; SetBackPack indexes them directly, so inventory items and drops
        // together must fit within slotCount.value.
        for (int i = 0; i < slotCount.value; i++)
        {
            curSlot = Instantiate(slotDisplayer, backPackParentUI);
            curSlotDisplayer = curSlot.GetComponent<SlotDisplayer>();
            curSlotDisplayer.EOnUseItem += ItemConsumed;
            curSlotDisplayer.EOnDropItem += ItemDroped;

            slotDisplayers.Add(curSlotDisplayer);

            // Each slot reports when its buttons open, so OnSlotActivatedButtons can close the
            // buttons on every other slot.
            slotDisplayers[slotDisplayers.Count - 1].EOnActivateButtons += OnSlotActivatedButtons;
        }
    }

    public void OnSlotActivatedButtons(SlotDisplayer source)
    {
        for (int i = 0; i < slotDisplayers.Count; i++)
        {
            if(slotDisplayers[i] != source)
                slotDisplayers[i].OnActivateButtons(false);
        }
    }

    public void AssignBackPackPlayer(Player player)
    {
        this.player = player;
        AssignBackPack(player.backPack);
    }

    /// <summary>
    /// Detaches any previous backpack first so only one backpack drives the slots, then draws
    /// immediately.
    /// </summary>
    public void AssignBackPack(BackPack backPack)
    {
        if (currentBackPack != null)
        {
            DeAttachBackPack();
        }

        currentBackPack = backPack;
        currentBackPack.EOnSetBackPack += SetBackPack;
        SetBackPack();
    }

    private void SetBackPack()
    {


        // Inventory items fill the first slots and drops follow: 2 inventory items and 3 drops
        // occupy slots 0 to 4.
        for (int i = 0;i< currentBackPack.inventoryItems.Count; i++)
        {
            slotDisplayers[i].SetSlot(currentBackPack.inventoryItems[i]);
        }

        for (int i = 0; i < currentBackPack.drops.Count  ; i++)
        {
            slotDisplayers[i + currentBackPack.inventoryItems.Count].SetSlot(currentBackPack.drops[i]);
        }

        // Clears the filled slots past the used range, which are left over from items that were
        // removed since the last draw.
        for(int i = currentBackPack.drops.Count + currentBackPack.inventoryItemPack.inventoryItems.Count; i < slotCount.value; i++)
        {
            if (slotDisplayers[i].filled)
                slotDisplayers[i].ClearSlot();
        }
    }

    public void DeAttachBackPack()
    {
        currentBackPack.EOnSetBackPack -= SetBackPack;

        for (int i = 0; i < slotDisplayers.Count; i++)
        {
            slotDisplayers[i].ClearSlot();
        }
    }

    public void AddDropsToInventory()
    {
        // Starts at 1 and adds 1 for each active booster, so each qualifying drop is credited one
        // to three times.
        rewardCoef = 1;
        
        if (boosterManager.GetDoubleReward())
            rewardCoef++;
        if (boosterManager.BoosterExistsForMode())
            rewardCoef++;
        
        for (int i=0;i<currentBackPack.drops.Count;i++)
        {
            // Only drops of type AddInventory_AtEndOfGame are credited; the rest are ignored.
            if (currentBackPack.drops[i].dropData.type == DropType.AddInventory_AtEndOfGame)
            {
                for(int j=0;j< rewardCoef; j++)
                    inventorySetter.AddCountable(currentBackPack.drops[i].dropData.dropItem);
            }
        }
    }

    public void ItemConsumed(DropData dropData)
    {
        currentBackPack.ConsumeItem(dropData);
    }

    public void ItemDroped(DropData dropData)
    {
        currentBackPack.RemoveItem(dropData);
    }

    public void OnPlayerRespawn(Spawnable source)
    {
        
    }

    /// <summary>
    /// Saves the pack and credits drops while currentBackPack is still set, then unsubscribes and
    /// empties the slots.
    /// </summary>
    public void OnGameEnd()
    {
        backPackInterface.SetItemPack(currentBackPack.inventoryItemPack);
        AddDropsToInventory();
        DeAttachBackPack();
    }

    /// <summary>
    /// Leaving early saves the inventory pack but credits no drops.
    /// </summary>
    public void OnLeaveGame()
    {
        backPackInterface.SetItemPack(currentBackPack.inventoryItemPack);
        DeAttachBackPack();
    }
}
