/*
 * Effect that applies a type-keyed damage modifier through the setter. It skips the modifier when
 * givenDamage and takenDamage are both zero and reports in a one-slot list whether it was applied.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/Effect Utils/Effect Types/Type Based Effector")]
public class TypeBasedEffector : Effect
{
    [Header("Type Based Effector")]
    public StringVariable typeName;
    public float givenDamage;
    public float takenDamage;

    public override List<bool> ApplyEffect(EffectRunner effectRunner)
    {
        List<bool> effectedList = new List<bool>{
            false
        };

        // Applied if either value is nonzero; for example, givenDamage 0 with takenDamage 10 still
        // applies.
        if(givenDamage == 0)
        {
            if(takenDamage == 0)
            {
                return effectedList;
            }
        }

        effectedList[0] = true;

        effectRunner.setter.TypeBasedEffect(effectRunner, this, true);

        return effectedList;
    }

    public override void RemoveAppliedEffects(EffectRunner effectRunner)
    {
        // Reverses the modifier by calling the same setter method with false.
        effectRunner.setter.TypeBasedEffect(effectRunner, this, false);
    }
}
