/*
 * Passes itself to the setter's OnChanceBasedEffect, with true on apply and false on removal, and
 * always returns a single true flag. The rate and effectOnRate fields are not read in this class;
 * they travel with the instance passed as this.
 */
using System.Collections.Generic;
using UnityEngine;
using DamageNumbersPro;

[CreateAssetMenu(menuName = "IOUtils/Effect Utils/Effect Types/Chance Based Effector")]
public class ChanceBasedEffector : Effect
{
    [Header("Chance Based Effector")]
    public float rate;
    public EffectPack effectOnRate;

    public override List<bool> ApplyEffect(EffectRunner effectRunner)
    {
        var effectedList = new List<bool>(new bool[1]);

        effectRunner.setter.OnChanceBasedEffect(effectRunner, this, true);

        effectedList[0] = true;

        return effectedList;
    }

    public override void RemoveAppliedEffects(EffectRunner effectRunner)
    {
        effectRunner.setter.OnChanceBasedEffect(effectRunner, this, false);
    }


}
