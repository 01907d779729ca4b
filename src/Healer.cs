/*
 * Turns a heal setting into a setter call chosen by heal type and usage. For each of the four heal
 * types, an instant use with a positive amount calls Healed. An instant use with a negative amount
 * deals damage instead, through TrueDamage for the constant type or PercentDamage for the
 * percentage types, unless the matching immunity counter is non-zero and unstoppable is unset. A
 * health-regen usage calls HealthRegen, but only for a positive amount. The constant type reads
 * constantHealAmount and the three percentage types read percentageHealAmount.
 */
using System.Collections.Generic;
using UnityEngine;
using DamageNumbersPro;

[CreateAssetMenu(menuName = "IOUtils/Effect Utils/Effect Types/Healer")]
public class Healer : Effect
{
    [Header("Healer")]
    public HealUsageType healUsageType;
    public HealType healType;
    [Header("Constant Heal")]
    public float constantHealAmount;
    [Header("Percentage Heal")]
    [Range(-1.0f, 1.0f)]
    public float percentageHealAmount;

    /// <summary>
    /// Returns one flag, set whenever a setter call was made. Example: percentage type, instant
    /// use, percentageHealAmount -0.3 and percentDamageImmune 0 call PercentDamage and set the
    /// flag. With percentDamageImmune 1 and unstoppable false, nothing is called and the flag stays
    /// false. A zero amount, a negative regen amount or an unmatched enum value also leave the flag
    /// false.
    /// </summary>
    public override List<bool> ApplyEffect(EffectRunner effectRunner)
    {
        
        var effectedList = new List<bool>(new bool[1]);

        if(healType == HealType.constant)
        {
            if (healUsageType == HealUsageType.instantHeal)
            {
                if(constantHealAmount > 0)
                {
                    effectedList[0] = true;
                    effectRunner.setter.Healed(effectRunner,this,true);
                }
                else if (constantHealAmount < 0 && (unstoppable || effectRunner.setter.trueDamageImmune == 0))
                {
                        effectedList[0] = true;
                        // TrueDamage receives only the runner and this instance, not an amount.
                        effectRunner.setter.TrueDamage(effectRunner, this);
                }


            }
            else if(healUsageType == HealUsageType.healthRegen)
            {
                if (constantHealAmount > 0)
                {
                    effectedList[0] = true;
                    effectRunner.setter.HealthRegen(effectRunner, this, true);
                }
            }
        }
        else if(healType == HealType.percentage)
        {
            if (healUsageType == HealUsageType.instantHeal)
            {
                if (percentageHealAmount > 0)
                {
                    effectedList[0] = true;
                    effectRunner.setter.Healed(effectRunner, this, true);
                }
                else if (percentageHealAmount < 0 && (unstoppable || effectRunner.setter.percentDamageImmune == 0))
                {
                        effectedList[0] = true;
                        effectRunner.setter.PercentDamage(effectRunner, this);
                }

            }
            else if (healUsageType == HealUsageType.healthRegen)
            {
                if (percentageHealAmount > 0)
                {
                    effectedList[0] = true;
                    effectRunner.setter.HealthRegen(effectRunner, this, true);
                }
            }
        }
        else if(healType == HealType.percentageOfLost)
        {
            if (healUsageType == HealUsageType.instantHeal)
            {
                if (percentageHealAmount > 0)
                {
                    effectedList[0] = true;
                    effectRunner.setter.Healed(effectRunner, this, true);
                }
                else if (percentageHealAmount < 0 && (unstoppable || effectRunner.setter.percentDamageImmune == 0))
                {
                        effectedList[0] = true;
                        effectRunner.setter.PercentDamage(effectRunner, this);
                }
            }
            else if (healUsageType == HealUsageType.healthRegen)
            {
                if (percentageHealAmount > 0)
                {
                    effectedList[0] = true;
                    effectRunner.setter.HealthRegen(effectRunner, this, true);
                }
            }
        }
        else if(healType == HealType.percentageOfRemain)
        {
            if (healUsageType == HealUsageType.instantHeal)
            {
                if (percentageHealAmount > 0)
                {
                    effectedList[0] = true;
                    effectRunner.setter.Healed(effectRunner, this, true);
                }
                else if (percentageHealAmount < 0 && (unstoppable || effectRunner.setter.percentDamageImmune == 0))
                {
                        effectedList[0] = true;
                        effectRunner.setter.PercentDamage(effectRunner, this);
                }
            }
            else if (healUsageType == HealUsageType.healthRegen)
            {
                if (percentageHealAmount > 0)
                {
                    effectedList[0] = true;
                    effectRunner.setter.HealthRegen(effectRunner, this, true);
                }
            }
        }

        return effectedList;
    }

    /// <summary>
    /// Repeats the apply branching but acts only on positive amounts, calling Healed or HealthRegen
    /// with false. No call is made for the negative-amount damage branches. It does not read
    /// effectedList, so it relies on the enums and amounts being unchanged since apply.
    /// </summary>
    public override void RemoveAppliedEffects(EffectRunner effectRunner)
    {
        if (healType == HealType.constant)
        {
            if (healUsageType == HealUsageType.instantHeal)
            {
                if (constantHealAmount > 0)
                {
                   effectRunner.setter.Healed(effectRunner, this, false);
                }
            }
            else if (healUsageType == HealUsageType.healthRegen)
            {
                if (constantHealAmount > 0)
                {
                    effectRunner.setter.HealthRegen(effectRunner, this, false);
                }
            }
        }
        else if (healType == HealType.percentage)
        {
            if (healUsageType == HealUsageType.instantHeal)
            {
                if (percentageHealAmount > 0)
                {
                    effectRunner.setter.Healed(effectRunner, this, false);
                }
            }
            else if (healUsageType == HealUsageType.healthRegen)
            {
                if (percentageHealAmount > 0)
                {
                    effectRunner.setter.HealthRegen(effectRunner, this, false);
                }
            }
        }
        else if (healType == HealType.percentageOfLost)
        {
            if (healUsageType == HealUsageType.instantHeal)
            {
                if (percentageHealAmount > 0)
                {
                   effectRunner.setter.Healed(effectRunner, this, false);
                }
            }
            else if (healUsageType == HealUsageType.healthRegen)
            {
                if (percentageHealAmount > 0)
                {
                    effectRunner.setter.HealthRegen(effectRunner, this, false);
                }
            }
        }
        else if (healType == HealType.percentageOfRemain)
        {
            if (healUsageType == HealUsageType.instantHeal)
            {
                if (percentageHealAmount > 0)
                {
                    effectRunner.setter.Healed(effectRunner, this, false);
                }
            }
            else if (healUsageType == HealUsageType.healthRegen)
            {
                if (percentageHealAmount > 0)
                {
                    effectRunner.setter.HealthRegen(effectRunner, this, false);
                }
            }
        }
    }
}
