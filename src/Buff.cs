/*
 * Applies rate modifiers to attack, defense, speed, healing, damage given and damage taken, and
 * reverses them on removal. For attack, defense and speed, the sign decides which blocker is
 * checked. A negative rate is skipped while the matching down-immunity counter on the setter is
 * above zero, and a positive rate while the matching up-prohibitor counter is above zero, unless
 * the inherited unstoppable flag is set. The heal, given-damage and taken-damage rates have no
 * such check. Each applied modifier sets its slot in a six-entry list, which removal reads back.
 */
using System.Collections.Generic;
using UnityEngine;
using DamageNumbersPro;

[CreateAssetMenu(menuName = "IOUtils/Effect Utils/Effect Types/Buff")]
public class Buff : Effect
{
    [Header("Buffer")]
    public float attackRate;
    public float defenseRate;
    public float speedRate;
    public float healRate;
    public float givenDamageRate;
    public float takenDamageRate;

    /// <summary>
    /// Example: attackRate -0.2 with attackDownImmune at 1 and unstoppable false leaves slot 0
    /// false and sends nothing. With unstoppable true, the same rate is sent and slot 0 is set. A
    /// rate of exactly 0 takes neither branch.
    /// </summary>
    public override List<bool> ApplyEffect(EffectRunner effectRunner)
    {
        var effectedList = new List<bool>(new bool[6]);

        if (attackRate < 0)
        {
            if (unstoppable || effectRunner.setter.attackDownImmune <= 0)
            {
                effectedList[0] = true;
                effectRunner.setter.AttackRateChanged(effectRunner, this, attackRate,true);
            }
        }
        else if(attackRate > 0)
        {
            if (unstoppable || effectRunner.setter.attackUpProhibitor <= 0)
            {
                effectedList[0] = true;
                effectRunner.setter.AttackRateChanged(effectRunner, this, attackRate, true);
            }

        }

        if (defenseRate < 0)
        {
            if (unstoppable || effectRunner.setter.defenseDownImmune <= 0)
            {
                effectedList[1] = true;
                effectRunner.setter.DefenseRateChanged(effectRunner, this, defenseRate, true);
            }
        }
        else if(defenseRate > 0)
        {
            if (unstoppable || effectRunner.setter.defenseUpProhibitor <= 0)
            {
                effectedList[1] = true;
                effectRunner.setter.DefenseRateChanged(effectRunner, this, defenseRate, true);
            }

        }

        if (speedRate < 0)
        {
            if (unstoppable || effectRunner.setter.speedDownImmune <= 0)
            {
                effectedList[2] = true;
                effectRunner.setter.SpeedRateChanged(effectRunner, this, speedRate,true);
            }
        }
        else if(speedRate > 0)
        {
            if (unstoppable || effectRunner.setter.speedUpProhibitor <= 0)
            {
                effectedList[2] = true;
                effectRunner.setter.SpeedRateChanged(effectRunner, this, speedRate, true);
            }

        }

        // Both sign branches make the same call, so any non-zero heal rate is applied. The same
        // holds for the given and taken damage rates below.
        if (healRate < 0)
        {
            effectedList[3] = true;
            effectRunner.setter.HealRateChanged(effectRunner, this, healRate,true);
        }
        else if (healRate > 0)
        {
            effectedList[3] = true;
            effectRunner.setter.HealRateChanged(effectRunner, this, healRate,true);
        }

        if (givenDamageRate < 0)
        {
            effectedList[4] = true;
            effectRunner.setter.GivenDamageRate(effectRunner, this,givenDamageRate, true);
        }
        else if (givenDamageRate > 0)
        {
            effectedList[4] = true;
            effectRunner.setter.GivenDamageRate(effectRunner, this, givenDamageRate, true);
        }

        if (takenDamageRate < 0)
        {
            effectedList[5] = true;
            effectRunner.setter.TakenDamageRate(effectRunner, this, takenDamageRate, true);
        }
        else if (takenDamageRate > 0)
        {
            effectedList[5] = true;
            effectRunner.setter.TakenDamageRate(effectRunner, this, takenDamageRate, true);
        }

        return effectedList;
    }

    /// <summary>
    /// Sends the negated rate for each slot set at apply time, with trailing false to mark removal.
    /// Unlike BaseStat, it does not also test the field, so a set slot sends -1 times whatever the
    /// field holds now.
    /// </summary>
    public override void RemoveAppliedEffects(EffectRunner effectRunner)
    {
        if (effectRunner.effectedList[0])
        {
            effectRunner.setter.AttackRateChanged(effectRunner, this, -1 * attackRate,false);
        }

        if (effectRunner.effectedList[1])
        {
            effectRunner.setter.DefenseRateChanged(effectRunner, this, -1 * defenseRate, false);
        }


        if (effectRunner.effectedList[2])
        {
            effectRunner.setter.SpeedRateChanged(effectRunner, this, -1 * speedRate, false);
        }


        if (effectRunner.effectedList[3])
        {
            effectRunner.setter.HealRateChanged(effectRunner, this, -1 * healRate,false);
        }


        if (effectRunner.effectedList[4])
        {
            effectRunner.setter.GivenDamageRate(effectRunner, this, -1 * givenDamageRate, false);
        }


        if (effectRunner.effectedList[5])
        {
            effectRunner.setter.TakenDamageRate(effectRunner, this, -1 * takenDamageRate,false);
        }
    }
}
