/*
 * Tracks the player's life-steal fraction. It resets to a default on each spawn, and effect
 * changes add to it. Each reported hit while the fraction is positive raises EOnHealthStole with
 * the damage times the fraction.
 */
using UnityEngine;

public class HealthStealSetter : MonoBehaviour
{
    public Player player;
    public EffectSetter effectSetter;
    public FloatVariable defaultHealthSteal;
    [ReadOnly]public float healthSteal;
    public delegate void DOnHealthStole(float healAmount);
    public event DOnHealthStole EOnHealthStole;

    private void Awake()
    {
        player.EOnSpawn += OnPlayerSpawned;
        player.EOnDealedDamage += OnDamagedEnemy;
        effectSetter.EOnHealthStealChanged += OnHealthStealChanged;
    }

    private void OnHealthStealChanged(EffectRunner effectRunner, BaseStat source, float rate)
    {
        // There is no apply flag here, so the stored value changes only by the signed rate passed
        // in.
        healthSteal +=rate;
    }

    private void OnPlayerSpawned(IOUtils.Spawnable spawnable)
    {
        healthSteal=defaultHealthSteal.value;
    }

    public void OnDamagedEnemy(IOUtils.Spawnable target, float damage)
    {
        if (healthSteal>0)
        {
            // Example: 40 damage with healthSteal 0.25 reports a heal of 10.
            EOnHealthStole(damage * healthSteal);
            
        }
    }
}
