/*
 * Holds a player's carried items in two lists: inventoryItems, rebuilt from an InventoryItemPack
 * by SetInventoryItemPack, and drops, which are picked up during play through AddNewItem.
 * ConsumeItem and RemoveItem find an item by its DropData reference, lower or remove its count,
 * and apply its effects or raise its event. Update counts down consumables that were put on
 * cooldown. When the player dies, each drop is thrown back into the world through the DropPooler,
 * discarded or kept, according to its lose condition. Every change ends by raising EOnSetBackPack
 * so listeners such as BackPackUI can redraw.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BackPack:MonoBehaviour
{
    public IntVariable maxSlotCount;
    public IntVariable maxInventoryItemCount;

    public InventoryItemPack inventoryItemPack;
    /// <summary>
    /// Wrappers built from inventoryItemPack.inventoryItems in pack order and kept index-aligned
    /// with that list; ConsumeItem removes the same index from both.
    /// </summary>
    public List<DropDataUser> inventoryItems;

    /// <summary>
    /// Items collected in play; GetBackPackDropIndex searches this list either by collectable type
    /// or by DropData reference.
    /// </summary>
    public List<DropDataUser> drops;
    /// <summary>
    /// Entries whose cooldownCounter Update advances each frame until it reaches the item's
    /// cooldown.
    /// </summary>
    public List<DropDataUser> onCooldownConsumables;
    public Player player;
    public EffectSetter effectSetter;
    public EffectUserPooler effectUserPooler;
    /// <summary>
    /// Set when OnDropPoolerPoint receives the pooler's GameObject; OnPlayerDie needs it to spawn
    /// thrown drops.
    /// </summary>
    [ReadOnly] public DropPooler dropPooler;

    private bool run;

    private DropDataUser inventoryDrop;

    private EffectUser effectUser;
    private int dropIndex;

    private DropDataUser newDrop;

    private int itemIndex;
    private int removeItemIndex;

    private Drop dropObje;
    
    private void Awake()
    {
        onCooldownConsumables = new List<DropDataUser>();
        drops = new List<DropDataUser>();
        effectUserPooler = new EffectUserPooler();
        // Subscribing here requires player to be assigned before Awake runs; a death then runs
        // OnPlayerDie.
        player.EOnDie += OnPlayerDie;
    }

    private void Update()
    {
        for (int i=0;i<onCooldownConsumables.Count;i++)
        {
            // Time.deltaTime adds seconds, so with a 3 second cooldown and 0.5 second frames the
            // entry clears on the sixth frame.
            onCooldownConsumables[i].cooldownCounter += Time.deltaTime;

            if(onCooldownConsumables[i].cooldownCounter >= onCooldownConsumables[i].dropData.dropItem.cooldown)
            {
                onCooldownConsumables[i].cooldownCounter = 0;
                onCooldownConsumables[i].onCooldown = false;
                // Once its cooldown is reached the entry leaves the list and listeners refresh, so
                // its slot shows the use button again.
                onCooldownConsumables.RemoveAt(i);

                EOnSetBackPack?.Invoke();
            }
        }
    }

    /// <summary>
    /// Discards the old wrappers and builds one new wrapper for each pack entry, then notifies
    /// listeners.
    /// </summary>
    public void SetInventoryItemPack(InventoryItemPack itemPack)
    {
        inventoryItemPack = itemPack;
        inventoryItems = new List<DropDataUser>();

        for (int i=0;i< inventoryItemPack.inventoryItems.Count;i++)
        {
            inventoryDrop = new DropDataUser();
            // Marks the wrapper as a non-removable InventoryPack item whose dropItem is the pack
            // entry itself.
            inventoryDrop.dropData.SetInventoryPackData(inventoryItemPack.inventoryItems[i]);
            
            inventoryItems.Add(inventoryDrop);
        }

        EOnSetBackPack?.Invoke();
    }

    public void OnDropPoolerPoint(GameObject dropPoolerObje)
    {
        dropPooler = dropPoolerObje.GetComponent<DropPooler>();
    }

    /// <summary>
    /// Instant buffers apply their usageEffects pack to the player at once, and instant event
    /// firers raise their consume event; neither is stored and neither notifies listeners. Every
    /// other type is stored in drops.
    /// </summary>
    public void AddNewItem(DropData drop)
    {
        if(drop.dropItem.itemType == InventoryItemType.InstantBuffer)
        {
            effectSetter.NewEffectPack(effectUserPooler.GetEffectUser().SetEffectUser(drop.usageEffects, null, player, null, null, null));
        }
        else if (drop.dropItem.itemType == InventoryItemType.InstantEventFirer)
        {
            drop.dropItem.onConsumeEvent.Raise();
        }
        else
        {
            // Looks for a stored drop with the same collectableType, compared with == on the
            // StringVariable.
            dropIndex = GetBackPackDropIndex(drop.dropItem.collectableType);

            if(dropIndex != -1)
            {
                if(drop.dropItem.stackable)
                {
                    // A stackable item merges into the existing entry: holding 2 and picking up 3
                    // leaves one entry with count 5.
                    drops[dropIndex].dropData.dropItem.count += drop.dropItem.count;
                }
                else
                {
                    newDrop = new DropDataUser();
                    // true keeps the picked-up count instead of forcing it to 1.
                    newDrop.dropData.SetDropData(drop, true);
                    drops.Add(newDrop);
                }
            }
            else
            {
                newDrop = new DropDataUser();
                newDrop.dropData.SetDropData(drop, true);
                drops.Add(newDrop);
            }

            EOnSetBackPack?.Invoke();
        }
    }

    /// <summary>
    /// Consumes one unit, searching inventoryItems first and falling back to drops.
    /// </summary>
    public void ConsumeItem(DropData drop)
    {
        itemIndex = GetInventoryPackDropIndex(drop);

        if(itemIndex >= 0)
        {
            inventoryItems[itemIndex].dropData.dropItem.count--;

            // A cooldown is started only while units remain after this use.
            if(inventoryItems[itemIndex].dropData.dropItem.count>0)
            {
                inventoryItems[itemIndex].cooldownCounter = 0;
                inventoryItems[itemIndex].onCooldown = true;

                onCooldownConsumables.Add(inventoryItems[itemIndex]);
            }

            if (inventoryItems[itemIndex].dropData.dropItem.itemType == InventoryItemType.Buffer)
            {
                for (int i=0;i< inventoryItems[itemIndex].dropData.dropItem.effects.Count;i++)
                {
                    effectSetter.NewEffect(inventoryItems[itemIndex].dropData.dropItem.effects[i], player, null);
                }
            }
            else if (inventoryItems[itemIndex].dropData.dropItem.itemType == InventoryItemType.Consumable)
            {
                inventoryItems[itemIndex].dropData.dropItem.onConsumeEvent.Raise();
            }

            if (inventoryItems[itemIndex].dropData.dropItem.count<=0)
            {
                inventoryItems.RemoveAt(itemIndex);
                // Both lists lose the same index so inventoryItems stays aligned with the pack.
                inventoryItemPack.inventoryItems.RemoveAt(itemIndex);
            }
            else if (inventoryItems[itemIndex].dropData.dropItem.cooldown > 0)
            {
                inventoryItems[itemIndex].onCooldown = true;
                inventoryItems[itemIndex].cooldownCounter = 0;
            }  
        }
        else
        {
            // Not an inventory-pack item, so it is looked up in drops by reference.
            itemIndex = GetBackPackDropIndex(drop);

            drops[itemIndex].dropData.dropItem.count--;

            if (drops[itemIndex].dropData.dropItem.itemType == InventoryItemType.Buffer)
            {
                for (int i = 0; i < drops[itemIndex].dropData.dropItem.effects.Count; i++)
                {
                    effectSetter.NewEffect(drops[itemIndex].dropData.dropItem.effects[i], player, null);
                }
            }
            else if (drops[itemIndex].dropData.dropItem.itemType == InventoryItemType.Consumable)
            {
                drops[itemIndex].dropData.dropItem.onConsumeEvent.Raise();
            }

            if (drops[itemIndex].dropData.dropItem.count <= 0)
            {
                // Using the last unit removes the entry from drops.
                drops.RemoveAt(itemIndex);
            }
        }

        EOnSetBackPack?.Invoke();
    }

    public void RemoveItem(DropData drop)
    {
        // Matches by reference, so the caller must pass the same DropData object held in drops.
        removeItemIndex = GetBackPackDropIndex(drop);
        drops.RemoveAt(removeItemIndex);

        EOnSetBackPack?.Invoke();
    }

    public event DOnSetBackPack EOnSetBackPack;
    public delegate void DOnSetBackPack();

    /// <summary>
    /// Linear search returning the first index whose collectableType matches, or -1.
    /// </summary>
    private int GetBackPackDropIndex(StringVariable dropType)
    {
        for(int i=0;i<drops.Count;i++)
        {
            if (drops[i].dropData.dropItem.collectableType == dropType)
                return i;
        }
        return -1;
    }

    /// <summary>
    /// DropData does not overload ==, so this compares references and matches only the stored
    /// object.
    /// </summary>
    private int GetBackPackDropIndex(DropData drop)
    {
        for (int i = 0; i < drops.Count; i++)
        {
            if (drops[i].dropData == drop)
                return i;
        }
        return -1;
    }

    /// <summary>
    /// Bounds the loop by the pack's count while reading inventoryItems, relying on both lists
    /// having the same length.
    /// </summary>
    private int GetInventoryPackDropIndex(DropData drop)
    {
        for (int i = 0; i < inventoryItemPack.inventoryItems.Count; i++)
        {
            if (inventoryItems[i].dropData == drop)
                return i;
        }
        return -1;
    }

    /// <summary>
    /// Matches pack entries by collectableType and returns the first index, or -1.
    /// </summary>
    private int GetInventoryPackDropIndex(StringVariable dropType)
    {
        for (int i = 0; i < inventoryItemPack.inventoryItems.Count; i++)
        {
            if (inventoryItemPack.inventoryItems[i].collectableType == dropType)
                return i;
        }
        return -1;
    }

    /// <summary>
    /// On death, inventory cooldown flags are cleared and drops are resolved by their
    /// loseCondition; drops with any other condition stay in the backpack.
    /// </summary>
    private void OnPlayerDie(GameObject source)
    {
        for(int i=0;i<inventoryItems.Count;i++)
        {
            inventoryItems[i].onCooldown = false;
        }

        for(int i=0;i<drops.Count;i++)
        {
            if(drops[i].dropData.loseCondition == DropLoseCondition.DropOnDie)
            {
                // Spawns one pooled Drop per unit, each with count 1 because useDataCount is
                // false; a stack of 3 becomes three separate drops.
                for (int j = 0; j < drops[i].dropData.dropItem.count; j++)
                {
                    dropObje = dropPooler.GetObje();
                    dropObje.SetDropData(drops[i].dropData, false);
                    dropObje.ThrowDrop(transform.position);
                }

                drops.RemoveAt(i);
                // Stepping back after RemoveAt keeps the loop from skipping the entry that shifted
                // into index i.
                i--;
            }
            else if (drops[i].dropData.loseCondition == DropLoseCondition.RemoveOnDie)
            {
                drops.RemoveAt(i);
                i--;
            }

        }

        EOnSetBackPack?.Invoke();
    }
}

/// <summary>
/// Pairs a DropData with per-slot cooldown state used by BackPack and SlotDisplayer.
/// </summary>
public class DropDataUser
{
    public DropData dropData;
    public bool onCooldown;
    public float cooldownCounter;

    public DropDataUser()
    {
        // Each wrapper gets its own DropData, so SetDropData writes into a fresh object.
        dropData = new DropData();
        onCooldown = false;
        cooldownCounter = 0;
    }
}
