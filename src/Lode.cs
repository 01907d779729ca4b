/*
 * A mineable building that, when destroyed, credits the destroying player, runs the base building
 * handling, throws a random number of pooled drops and raises its own delayed respawn event.
 * dropPooler must be assigned through OnDropPoolerPoint before the first destruction.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UIElements;

public class Lode : TargetBuild
{
    public GameEvent_GameObject spawnLodeAfter15Seconds;
    public List<ItemDropData> drops;
    public List<Dice_Int> mineCounts;
    [ReadOnly]
    public DropPooler dropPooler;

    float maxDice;
    float dropCount;
    float dice;
    Drop dropObje;
    
    protected void Awake()
    {
        base.Awake();
        // Rates act as rising cumulative thresholds, so the last one is the top of the roll range.
        maxDice = drops[drops.Count - 1].rate;
    }

    public void OnDropPoolerPoint(GameObject dropPoolerObje)
    {
        dropPooler = dropPoolerObje.GetComponent<DropPooler>();
    }

    public override void OnBuildDestroyed(Player destroyer)
    {
        destroyer.LodeDestroyed();
        base.OnBuildDestroyed(destroyer);
        DropItem();
        spawnLodeAfter15Seconds.Raise(gameObject);
    }

    public void DropItem()
    {
        dropCount = Dice_Int.Dice(mineCounts);
            
        for(int i = 0; i < dropCount; i++)
        {
            dice = UnityEngine.Random.Range(0, maxDice);

            for(int j = 0; j < drops.Count; j++)
            {
                // The first entry whose rate exceeds the roll wins: with rates 50, 80 and 100, a
                // roll of 65 picks the second drop.
                if(dice < drops[j].rate)
                {
                    dropObje = dropPooler.GetObje();
                    dropObje.SetDropData(drops[j].dropData, true);
                    dropObje.ThrowDrop(transform.position);
                    break;
                }
            }
        }
    }
}
