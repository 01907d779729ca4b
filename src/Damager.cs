/*
 * Deals one immediate hit of the damage field through the setter. The hit is skipped when damage
 * is 0 or the setter's damageImmune counter is above zero. ApplyEffect returns null instead of a
 * flag list, and removal does nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using DamageNumbersPro;

[CreateAssetMenu(menuName = "IOUtils/Effect Utils/Effect Types/Damager")]
public class Damager : Effect
{
    [Header("Damager")]
    public float damage;

    public override List<bool> ApplyEffect(EffectRunner effectRunner)
    {
        if(damage != 0 && effectRunner.setter.damageImmune <= 0)
        {
            effectRunner.setter.DamageTaken(effectRunner, this, damage);
        }

        return null;

    }

    public override void RemoveAppliedEffects(EffectRunner effectRunner)
    {
        

    }

}
