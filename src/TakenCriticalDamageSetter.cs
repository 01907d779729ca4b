/*
 * Holds the player's taken critical damage rate. It resets to its default on each spawn and shifts
 * by the signed rate of each effect change.
 */
using UnityEngine;

public class TakenCriticalDamageSetter : MonoBehaviour
{
    [ReadOnly]public float takenCriticalDamageRate;
    public Player player;
    public EffectSetter effectSetter;
    public FloatVariable defaultTakenCriticalDamageRate;

    private void Awake()
    {
        player.EOnSpawn += OnPlayerSpawned;
        effectSetter.EOnTakenCriticalDamageChanged += OnTakenCriticalDamageChanged;
        // Called once with null, so the rate holds its default before the first spawn.
        OnPlayerSpawned(null);
    }

    
    public void OnTakenCriticalDamageChanged(EffectRunner effectRunner,BaseStat source, float rate)
    {
            takenCriticalDamageRate += rate;
    }

    public void OnPlayerSpawned(IOUtils.Spawnable spawnable)
    {
        takenCriticalDamageRate = defaultTakenCriticalDamageRate.value;
    }
}
