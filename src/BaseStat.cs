/*
 * Adds flat amounts to fourteen character stats through the runner's setter, and later takes them
 * back. ApplyEffect sends each non-zero field to its own setter method and records one flag per
 * stat in a fourteen-slot list. RemoveAppliedEffects reads the runner's effectedList at the same
 * indices and sends the negated amount for each flagged stat. Both methods must keep the same
 * index order, or removal would undo the wrong stat or skip one.
 */
using System.Collections.Generic;
using UnityEngine;
using DamageNumbersPro;

/// <summary>
/// Lets instances be created from the asset menu under this path, so each configured stat bundle is
/// its own asset.
/// </summary>
[CreateAssetMenu(menuName = "IOUtils/Effect Utils/Effect Types/BaseStat")]
public class BaseStat : Effect
{
    [Header("Base Stat")]
    public float baseHealth;
    public float baseAttack;
    public float baseDefense;
    public float baseSpeed;
    /// <summary>
    /// The inspector slider limits input to between -30 and 0, so values set in the editor can only
    /// lower the stat.
    /// </summary>
    [Range(-30, 0)]
    public float baseRotationSpeed;
    public float criticalChance;
    public float criticalDamage;
    public float dodgeChance;
    public float healthSteal;
    public float cooldown;
    public float armorPenetration;
    [Range(0, 1)]
    public float armorPenetrationRate;
    public float trueDamage;
    public float takenCriticalDamageRate;


    /// <summary>
    /// Returns one flag per stat in field order, from index 0 for health to index 13 for the taken
    /// critical damage rate. A zero field leaves its flag false and makes no setter call. Example:
    /// baseAttack 5 with every other field 0 gives a list where only index 1 is true, plus one
    /// BaseDamageChanged call with 5.
    /// </summary>
    public override List<bool> ApplyEffect(EffectRunner effectRunner)
    {
        // All fourteen flags start false, the default for a new bool array.
        var effectedList = new List<bool>(new bool[14]);

        if (baseHealth != 0)
        {
            effectedList[0] = true;
            effectRunner.setter.BaseHealthChanged(effectRunner,this, baseHealth);
        }

        if (baseAttack != 0)
        {
            effectedList[1] = true;
            effectRunner.setter.BaseDamageChanged(effectRunner, this, baseAttack);
        }

        if (baseDefense != 0)
        {
            effectedList[2] = true;
            effectRunner.setter.BaseDefenseChanged(effectRunner, this, baseDefense);
        }

        if (baseSpeed != 0)
        {
            effectedList[3] = true;
            effectRunner.setter.BaseSpeedChanged(effectRunner, this, baseSpeed);
        }

        if (baseRotationSpeed != 0)
        {
            effectedList[4] = true;
            // The rotation call is the only one with a trailing flag: true here and false on
            // removal.
            effectRunner.setter.BaseRotationSpeedChanged(effectRunner, this, baseRotationSpeed, true);
        }

        if (criticalChance != 0)
        {
            effectedList[5] = true;
            effectRunner.setter.CriticalChanceChanged(effectRunner, this, criticalChance);
        }

        if (criticalDamage != 0)
        {
            effectedList[6] = true;
            effectRunner.setter.CriticalDamageChanged(effectRunner, this, criticalDamage);
        }

        if (dodgeChance != 0)
        {
            effectedList[7] = true;
            effectRunner.setter.DodgeChanceChanged(effectRunner, this, dodgeChance);
        }

        if (healthSteal != 0)
        {
            effectedList[8] = true;
            effectRunner.setter.HealthStealChanged(effectRunner, this, healthSteal);
        }

        if (cooldown != 0)
        {
            effectedList[9] = true;
            effectRunner.setter.CooldownChanged(effectRunner, this, cooldown);
        }

        if (armorPenetration != 0)
        {
            effectedList[10] = true;
            effectRunner.setter.ArmorPenetrationChanged(effectRunner, this, armorPenetration);
        }

        if (armorPenetrationRate != 0)
        {
            effectedList[11] = true;
            effectRunner.setter.ArmorPenetrationRateChanged(effectRunner, this, armorPenetrationRate);
        }

        if (trueDamage != 0)
        {
            effectedList[12] = true;
            effectRunner.setter.TrueDamageChanged(effectRunner, this, trueDamage);
        }

        if (takenCriticalDamageRate != 0)
        {
            effectedList[13] = true;
            effectRunner.setter.TakenCriticalDamageChanged(effectRunner, this, takenCriticalDamageRate);
        }

        return effectedList;
    }

    /// <summary>
    /// Undoes ApplyEffect by passing each flagged stat's negated value. If the setter adds amounts,
    /// the stat returns to its earlier total; for example, baseAttack 5 is applied as +5 and
    /// removed as -5. The amount removed is the field's current value, so the asset should not
    /// change while the effect is active.
    /// </summary>
    public override void RemoveAppliedEffects(EffectRunner effectRunner)
    {
        // Both the field and the stored flag must be set. Because && stops at a zero field,
        // effectedList is indexed only for non-zero fields, so it needs fourteen entries only when
        // the last field is non-zero.
        if (baseHealth != 0 && effectRunner.effectedList[0])
        {
            effectRunner.setter.BaseHealthChanged(effectRunner, this, -1 * baseHealth);
        }

        if (baseAttack != 0 && effectRunner.effectedList[1])
        {
            effectRunner.setter.BaseDamageChanged(effectRunner, this, -1 * baseAttack);
        }

        if (baseDefense != 0 && effectRunner.effectedList[2])
        {
            effectRunner.setter.BaseDefenseChanged(effectRunner, this, -1 * baseDefense);
        }

        if (baseSpeed != 0 && effectRunner.effectedList[3])
        {
            effectRunner.setter.BaseSpeedChanged(effectRunner, this, -1 * baseSpeed);
        }

        if (baseRotationSpeed != 0 && effectRunner.effectedList[4])
        {
            // false marks this as the removal side of the rotation change, matching the true
            // passed in ApplyEffect.
            effectRunner.setter.BaseRotationSpeedChanged(effectRunner, this, -1 * baseRotationSpeed, false);
        }

        if (criticalChance != 0 && effectRunner.effectedList[5])
        {
            effectRunner.setter.CriticalChanceChanged(effectRunner, this, -1 * criticalChance);
        }

        if (criticalDamage != 0 && effectRunner.effectedList[6])
        {
            effectRunner.setter.CriticalDamageChanged(effectRunner, this, -1 * criticalDamage);
        }

        if (dodgeChance != 0 && effectRunner.effectedList[7])
        {
            effectRunner.setter.DodgeChanceChanged(effectRunner, this, -1 * dodgeChance);
        }

        if (healthSteal != 0 && effectRunner.effectedList[8])
        {
            effectRunner.setter.HealthStealChanged(effectRunner, this, -1 * healthSteal);
        }

        if (cooldown != 0 && effectRunner.effectedList[9])
        {
            effectRunner.setter.CooldownChanged(effectRunner, this, -1 * cooldown);
        }

        if (armorPenetration != 0 && effectRunner.effectedList[10])
        {
            effectRunner.setter.ArmorPenetrationChanged(effectRunner, this, -1 * armorPenetration);
        }

        if (armorPenetrationRate != 0 && effectRunner.effectedList[11])
        {
            effectRunner.setter.ArmorPenetrationRateChanged(effectRunner, this, -1 * armorPenetrationRate);
        }

        if (trueDamage != 0 && effectRunner.effectedList[12])
        {
            effectRunner.setter.TrueDamageChanged(effectRunner, this, -1 * trueDamage);
        }

        if (takenCriticalDamageRate != 0 && effectRunner.effectedList[13])
        {
            effectRunner.setter.TakenCriticalDamageChanged(effectRunner, this, -1 * takenCriticalDamageRate);
        }
    }
}
