/*
 * Registers itself with the setter's HealthBasedEffector when givenDamage is non-zero, flagging
 * slot 0. The comparison condition and amount are not read here. Removal calls the same method
 * with false without checking the flag, so it also runs when nothing was registered.
 */
using System.Collections.Generic;
using UnityEngine;
using DamageNumbersPro;

[CreateAssetMenuAttribute(menuName = "IOUtils/Effect Utils/Effect Types/Health Based Effector")]
public class HealthBasedEffector : Effect
{
    [Header("Health Based Effector")]
    public CompareCondition compareCondition;
    public float compareAmount;
    public float givenDamage;

    public override List<bool> ApplyEffect(EffectRunner effectRunner)
    {
        var effectedList = new List<bool>(new bool[1]);
        if (givenDamage != 0)
        {
            effectedList[0] = true;
            effectRunner.setter.HealthBasedEffector(effectRunner, this,true);
        }
        return effectedList;
    }

    public override void RemoveAppliedEffects(EffectRunner effectRunner)
    {
        effectRunner.setter.HealthBasedEffector(effectRunner, this,false);
    }


}
