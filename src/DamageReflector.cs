/*
 * Passes itself to the setter's DamageReflectorSituation, with true on apply and false on removal.
 * The situation, chance and amount fields are not read here but go along with the instance.
 * ApplyEffect returns one slot, left false.
 */
using System.Collections.Generic;
using UnityEngine;
using DamageNumbersPro;

[CreateAssetMenu(menuName = "IOUtils/Effect Utils/Effect Types/DamageReflector")]
public class DamageReflector : Effect
{
    [Header("Reflector")]
    public DamageSituation damageSituation;
    public float reflectChance;
    public float reflectAmount;

    public override List<bool> ApplyEffect(EffectRunner effectRunner)
    {
        var effectedList = new List<bool>(new bool[1]);

        effectRunner.setter.DamageReflectorSituation(effectRunner, this, true);

        return effectedList;
    }

    public override void RemoveAppliedEffects(EffectRunner effectRunner)
    {
        effectRunner.setter.DamageReflectorSituation(effectRunner, this, false);
    }

}
