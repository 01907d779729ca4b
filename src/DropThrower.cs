/*
 * Spawns loot when a Spawnable dies. DropItem rolls how many drops to make with Dice_Int, rolls an
 * ItemDropData for each with Dice_ItemDropData, takes a Drop from the pooler and throws it from
 * this transform's position. The spawnable can be assigned in the inspector, which Awake hooks, or
 * passed to AttachToSpawnable.
 */
using System.Collections.Generic;
using IOUtils;
using UnityEngine;

public class DropThrower : MonoBehaviour
{
    public Spawnable spawnable;
    [ReadOnly] public DropPooler dropPooler;

    public List<Dice_Int> dropCounts;
    public List<Dice_ItemDropData> drops;

    private int dropCount;

    private ItemDropData itemDropData;
    private Drop dropObje;

    private void Awake()
    {
        // Skipped when no spawnable is assigned, so instances created at runtime are hooked only
        // through AttachToSpawnable.
        if(spawnable!=null)
            spawnable.EOnDie += OnDie;
    }

    /// <summary>
    /// Subscribes to the given spawnable's death and replaces both dice lists.
    /// </summary>
    public void AttachToSpawnable(Spawnable spawnable,List<Dice_ItemDropData> drops, List<Dice_Int> dropCounts)
    {
        this.spawnable = spawnable;
        spawnable.EOnDie += OnDie;

        this.dropCounts = dropCounts;
        this.drops = drops;
    }

    /// <summary>
    /// The pooler must be received before a death, because DropItem takes drops from it.
    /// </summary>
    public void OnDropPoolerPoint(GameObject dropPoolerObje)
    {
        dropPooler = dropPoolerObje.GetComponent<DropPooler>();
    }

    public void OnDie(GameObject source)
    {
        DropItem();
    }

    public void DropItem()
    {
        dropCount = Dice_Int.Dice(dropCounts);

        for(int i=0;i<dropCount;i++)
        {
            itemDropData = Dice_ItemDropData.Dice(drops);

            dropObje = dropPooler.GetObje();

            // true keeps the count stored in the rolled dropData.
            dropObje.SetDropData(itemDropData.dropData, true);
            dropObje.ThrowDrop(transform.position);
        }
    }
}
