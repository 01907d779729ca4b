/*
 * Places up to six blocks on the target through the setter and lifts them on removal. The move,
 * attack and heal blocks are skipped while the matching prohibition-immunity counter is above
 * zero, unless unstoppable is set. The attack-up, defense-up and speed-up blocks have no immunity
 * check. Each block placed flags its slot in a six-entry list.
 */
using System.Collections.Generic;
using UnityEngine;
using DamageNumbersPro;

[CreateAssetMenuAttribute(menuName = "IOUtils/Effect Utils/Effect Types/Prohibitor")]
public class Prohibitor : Effect
{
    [Header("Prohibitor")]
    public bool moveProhibitor;
    public bool attackProhibitor;
    public bool healProhibitor;
    public bool attackUpProhibitor;
    public bool defenseUpProhibitor;
    public bool speedUpProhibitor;

    /// <summary>
    /// Example: moveProhibitor and attackUpProhibitor set, moveProhibitionImmune 2 and unstoppable
    /// false. The move block is skipped and slot 0 stays false, while AttackUpProhibitor is called
    /// and slot 3 is set.
    /// </summary>
    public override List<bool> ApplyEffect(EffectRunner effectRunner)
    {
        var effectedList = new List<bool>(new bool[6]);
        if (moveProhibitor)
        {
            if (unstoppable || effectRunner.setter.moveProhibitionImmune <= 0)
            {
                effectedList[0] = true;
                effectRunner.setter.MoveProhibitor(effectRunner, this,true);
            }
        }

        if (attackProhibitor)
        {
            if (unstoppable || effectRunner.setter.attackProhibitionImmune <= 0)
            {
                effectedList[1] = true;
                effectRunner.setter.AttackProhibitor(effectRunner, this,true);
            }
        }

        if (healProhibitor)
        {
            if (unstoppable || effectRunner.setter.healProhibitionImmune <= 0)
            {
                effectedList[2] = true;
                effectRunner.setter.HealProhibitor(effectRunner, this,true);
            }
            
        }

        // Buff skips positive rates while the setter's attackUpProhibitor, defenseUpProhibitor or
        // speedUpProhibitor counter is above zero; these three calls carry the matching names.
        if (attackUpProhibitor)
        {
            effectedList[3] = true;
            effectRunner.setter.AttackUpProhibitor(effectRunner, this, true);
        }

        if (defenseUpProhibitor)
        {
            effectedList[4] = true;
            effectRunner.setter.DefenseUpProhibitor(effectRunner, this, true);
        }

        if (speedUpProhibitor)
        {
            effectedList[5] = true;
            effectRunner.setter.SpeedUpProhibitor(effectRunner, this, true);
        }

        return effectedList;
    }

    /// <summary>
    /// A block skipped for immunity at apply time left its flag false, so it is not lifted here;
    /// both the field and the flag must be true.
    /// </summary>
    public override void RemoveAppliedEffects(EffectRunner effectRunner)
    {
        if (moveProhibitor && effectRunner.effectedList[0])
        {
            effectRunner.setter.MoveProhibitor(effectRunner, this, false);
        }

        if (attackProhibitor && effectRunner.effectedList[1])
        {
            effectRunner.setter.AttackProhibitor(effectRunner, this, false);
        }

        if (healProhibitor && effectRunner.effectedList[2])
        {
            effectRunner.setter.HealProhibitor(effectRunner, this, false);
        }

        if (attackUpProhibitor && effectRunner.effectedList[3])
        {
            effectRunner.setter.AttackUpProhibitor(effectRunner, this, false);
        }

        if (defenseUpProhibitor && effectRunner.effectedList[4])
        {
            effectRunner.setter.DefenseUpProhibitor(effectRunner, this, false);
        }

        if (speedUpProhibitor && effectRunner.effectedList[5])
        {
            effectRunner.setter.SpeedUpProhibitor(effectRunner, this, false);
        }
    }
}
