/*
 * Applies a poison of one type through the setter's Poison call. It first needs an entry in the
 * setter's poisonImmunes list with the same type and an immuner of 0. With an empty list, no
 * matching type or a non-zero count, nothing is applied and the single flag stays false. Removal
 * calls Poison with false only if that flag was set.
 */
using System.Collections.Generic;
using UnityEngine;
using DamageNumbersPro;

[CreateAssetMenu(menuName = "IOUtils/Effect Utils/Effect Types/Poisoner")]
public class Poisoner : Effect
{
    [Header("Poisoner")]
    public PoisonType poisonType;
    public EffectPack poisonDamage;

    public override List<bool> ApplyEffect(EffectRunner effectRunner)
    {

        var effectedList = new List<bool>(new bool[1]);

        for (int i = 0; i < effectRunner.setter.poisonImmunes.Count; i++)
        {
            if (effectRunner.setter.poisonImmunes[i].poisonType == poisonType &&
                effectRunner.setter.poisonImmunes[i].immuner == 0)
            {
                effectRunner.setter.Poison(effectRunner, this,true);

                effectedList[0] = true;

                // Stopping at the first match keeps Poison from being called more than once, even
                // if several entries match.
                break;
            }
        }

        return effectedList;
    }

    public override void RemoveAppliedEffects(EffectRunner effectRunner)
    {
        if (effectRunner.effectedList[0])
        {
            effectRunner.setter.Poison(effectRunner, this, false);
        }
    }
}
