/*
 * Effect that strips chosen categories of status from its target. Each enabled flag calls the
 * matching removal method on the runner's setter, and the four damage-over-time flags call
 * RemovePoisons with their own PoisonType. Nothing is recorded, so ApplyEffect returns null and
 * RemoveAppliedEffects has nothing to undo.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/Effect Utils/Effect Types/Remover")]
public class Remover : Effect
{
    [Header("Remover")]
    public bool removeSpeedUps;
    public bool removeSpeedDowns;
    public bool removeDefenseUps;
    public bool removeDefenseDowns;
    public bool removeAttackUps;
    public bool removeAttackDowns;
    public bool removeHealUps;
    public bool removeHealDowns;
    public bool removeStun;
    public bool removeSilence;
    public bool removeMoveProhibitor;
    public bool removeHealProhibitor;
    public bool removePoison;
    public bool removeBleeding;
    public bool removeBurning;
    public bool removeFreezing;
    public bool removeAllCooldowns;

    /// <summary>
    /// Flags are independent and are checked in the fixed order below, which differs from the field
    /// order. Setting several of the poison flags makes one RemovePoisons call per type.
    /// </summary>
    public override List<bool> ApplyEffect(EffectRunner effectRunner)
    {
        if(removeSpeedDowns)
        {
            effectRunner.setter.RemoveSpeedDown(effectRunner);
        }
        if(removeSpeedUps)
        {
            effectRunner.setter.RemoveSpeedUp(effectRunner);
        }
        if(removeDefenseDowns)
        {
            effectRunner.setter.RemoveDefenseDown(effectRunner);
        }
        if(removeDefenseUps)
        {
            effectRunner.setter.RemoveDefenseUp(effectRunner);
        }
        if(removeAttackUps)
        {
            effectRunner.setter.RemoveAttackUp(effectRunner);
        }
        if(removeAttackDowns)
        {
            effectRunner.setter.RemoveAttackDown(effectRunner);
        }
        if(removeHealDowns)
        {
            effectRunner.setter.RemoveHealDown(effectRunner);
        }
        if(removeHealUps)
        {
            effectRunner.setter.RemoveHealUp(effectRunner);
        }
        if(removeStun)
        {
            effectRunner.setter.RemoveStun(effectRunner);
        }
        if(removeMoveProhibitor)
        {
            effectRunner.setter.RemoveMoveProhibitor(effectRunner);
        }
        if(removeSilence)
        {
            effectRunner.setter.RemoveSilence(effectRunner);
        }
        if(removeHealProhibitor)
        {
            effectRunner.setter.RemoveHealProhibitor(effectRunner);
        }
        if(removePoison)
        {
            effectRunner.setter.RemovePoisons(effectRunner, PoisonType.Poison);
        }
        if(removeBleeding)
        {
            effectRunner.setter.RemovePoisons(effectRunner, PoisonType.Bleeding);
        }
        if(removeBurning)
        {
            effectRunner.setter.RemovePoisons(effectRunner, PoisonType.Burning);
        }
        if(removeFreezing)
        {
            effectRunner.setter.RemovePoisons(effectRunner, PoisonType.Freezing);
        }
        if(removeAllCooldowns)
        {
            effectRunner.setter.RemoveAllCooldowns(effectRunner);
        }
        // Returns null rather than a flag list, because nothing here is tracked for reverting.
        return null;
    }

    /// <summary>
    /// Empty, so removals stay in place when this effect ends.
    /// </summary>
    public override void RemoveAppliedEffects(EffectRunner effectRunner)
    {
    }
}
