/*
 * Sums heal-over-time effects into four pools: a flat amount, and a percent of maximum, lost or
 * remaining health. Every five seconds it raises one event for each nonzero pool. EffectSetter's
 * regen event adds a Healer's amount to its pool on apply and subtracts it on removal.
 * HealthSetter listens to the four events and turns each into a heal.
 */
using System.Collections.Generic;
using UnityEngine;

public class HealthRegenSetter : MonoBehaviour {
	public Player             player;
    public EffectSetter       effectSetter;
    public FloatVariable      defaultHealthRegen;
    [ReadOnly]
    public float              constantRegen;
    [ReadOnly]
    public float              percentageRegen;
    [ReadOnly]
    public float              percentageOfLostRegen;
    [ReadOnly]
    public float              percentageOfRemainRegen;
    public List<EffectRunner> healthRegens;
    /// <summary>
    /// Seconds since the last tick; it keeps its value while no pool is positive, so the first tick
    /// after regen returns can come early.
    /// </summary>
    private float             timer;

    public event DOnHealthRegen            EOnHealthRegen;
    public event DOnPercentageRegen        EOnPercentageRegen;
    public event DOnPercentageOfLostRegen  EOnPercentageOfLostRegen;
    public event DOnPercentageOfRemainRegen EOnPercentageOfRemainRegen;
    public delegate void DOnHealthRegen(float amount);
    public delegate void DOnPercentageRegen(float rate);
    public delegate void DOnPercentageOfLostRegen(float rate);
    public delegate void DOnPercentageOfRemainRegen(float rate);
    private void Awake() {
        healthRegens = new List<EffectRunner>();

        player.EOnSpawn += OnPlayerRespawn;
        effectSetter.EOnHealthRegen += OnHealthRegen;
    }

    private void Update() {
        if(constantRegen > 0 || percentageOfLostRegen > 0 || percentageRegen > 0 || percentageOfRemainRegen > 0){
            timer += Time.deltaTime;
            // The overshoot past five seconds is discarded on reset, so each tick lands up to one
            // frame later than an exact five-second beat.
            if(timer >= 5){
                timer = 0;
                HealthRegen();
            }
        }
    }

    /// <summary>
    /// Only nonzero is checked here, so a negative pool still raises its event when another pool is
    /// positive.
    /// </summary>
    private void HealthRegen() {
        if(constantRegen != 0)
            EOnHealthRegen.Invoke(constantRegen);
        if(percentageRegen != 0)
            EOnPercentageRegen.Invoke(percentageRegen);
        if(percentageOfLostRegen != 0)
            EOnPercentageOfLostRegen.Invoke(percentageOfLostRegen);
        if(percentageOfRemainRegen != 0)
            EOnPercentageOfRemainRegen.Invoke(percentageOfRemainRegen);
    }

    /// <summary>
    /// healType picks the pool; constant Healers feed constantHealAmount and the percentage kinds
    /// feed percentageHealAmount. Removal subtracts the same field, so an apply followed by a
    /// removal restores the pool.
    /// </summary>
    public void OnHealthRegen(EffectRunner effectRunner, Healer healer, bool apply){
        if(apply){
            healthRegens.Add(effectRunner);

            if(healer.healType == HealType.constant)
                constantRegen += healer.constantHealAmount;
            else if(healer.healType == HealType.percentage)
                percentageRegen += healer.percentageHealAmount;
            else if(healer.healType == HealType.percentageOfLost)
                percentageOfLostRegen += healer.percentageHealAmount;
            else if(healer.healType == HealType.percentageOfRemain)
                percentageOfRemainRegen += healer.percentageHealAmount;
        }
        else{
            healthRegens.Remove(effectRunner);

            if(healer.healType == HealType.constant)
                constantRegen -= healer.constantHealAmount;
            else if(healer.healType == HealType.percentage)
                percentageRegen -= healer.percentageHealAmount;
            else if(healer.healType == HealType.percentageOfLost)
                percentageOfLostRegen -= healer.percentageHealAmount;
            else if(healer.healType == HealType.percentageOfRemain)
                percentageOfRemainRegen -= healer.percentageHealAmount;
        }
    }

    /// <summary>
    /// On respawn the constant pool starts from the default regen and the percentage pools from zero.
    /// </summary>
    public void OnPlayerRespawn(IOUtils.Spawnable spawnable){
        constantRegen = defaultHealthRegen.value;
        percentageRegen = 0;
        percentageOfLostRegen = 0;
        percentageOfRemainRegen = 0;
    }
}
