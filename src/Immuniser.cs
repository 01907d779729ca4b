/*
 * Grants immunities through the setter and revokes them. With immuneToEverything set, ApplyEffect
 * makes a fixed sequence of grant calls plus Shade, flags only slot 16 and returns early. Removal
 * mirrors that sequence with false and returns before the per-flag checks. Otherwise each set bool
 * makes one call and flags its own slot in a seventeen-entry list. Removal then repeats a call
 * only when both the bool and the stored flag at that index are true.
 */
using System.Collections.Generic;
using UnityEngine;
using DamageNumbersPro;

[CreateAssetMenuAttribute(menuName = "IOUtils/Effect Utils/Effect Types/Immuniser")]
public class Immuniser : Effect
{
    [Header("Immuniser")]
    public bool damageImmune;
    public bool criticalImmune;
    public bool tossImmune;
    public bool attackDownImmune;
    public bool defenseDownImmune;
    public bool speedDownImmune;
    public bool moveProhibitionImmune;
    public bool attackProhibitionImmune;
    public bool healProhibitionImmune;
    public bool trueDamageImmune;
    public bool percentDamageImmune;
    public bool percentPoisonImmune;
    public bool stunImmune;
    public bool bleedImmune;
    public bool burnImmune;
    public bool freezeImmune;
    public bool poisonImmune;
    /// <summary>
    /// When true, the individual bools in this class are ignored on both apply and removal.
    /// </summary>
    public bool immuneToEverything;

    /// <summary>
    /// Slots 0 to 15 follow the individual checks below in order, from damage at 0 to poison at 15.
    /// Slot 16 marks the all-immune path.
    /// </summary>
    public override List<bool> ApplyEffect(EffectRunner effectRunner)
    {
        var effectedList = new List<bool>(new bool[17]);

        if (immuneToEverything)
        {
            effectedList[16] = true;

            // Poison immunities go through one method keyed by PoisonType, while each other
            // immunity has its own setter method.
            effectRunner.setter.PoisonImmune(effectRunner, PoisonType.Freezing, true);
            effectRunner.setter.PoisonImmune(effectRunner, PoisonType.Poison,   true);
            effectRunner.setter.PoisonImmune(effectRunner, PoisonType.Burning,  true);
            effectRunner.setter.PoisonImmune(effectRunner, PoisonType.Bleeding, true);

            effectRunner.setter.StunImmune(effectRunner,               true);
            effectRunner.setter.TrueDamageImmune(effectRunner,         true);
            effectRunner.setter.PercentDamageImmune(effectRunner,      true);
            effectRunner.setter.HealProhibitionImmune(effectRunner,    true);
            effectRunner.setter.HealProhibitionImmune(effectRunner,    true);
            effectRunner.setter.AttackProhibitionImmune(effectRunner,  true);
            effectRunner.setter.MoveProhibitionImmune(effectRunner,    true);
            effectRunner.setter.SpeedDownImmune(effectRunner,          true);
            effectRunner.setter.AttackDownImmune(effectRunner,         true);
            effectRunner.setter.DefenseDownImmune(effectRunner,        true);
            effectRunner.setter.TossImmune(effectRunner,               true);
            effectRunner.setter.DamageImmune(effectRunner,             true);
            effectRunner.setter.CriticalImmune(effectRunner,           true);
            // Shade is called only on the all-immune path, with true here and false on removal.
            effectRunner.setter.Shade(effectRunner, true);

         

            // Returning here means that individual bools which are also set make no further calls,
            // and their slots stay false.
            return effectedList;
        }


        // Example: damageImmune and stunImmune set with immuneToEverything false calls
        // DamageImmune and StunImmune with true and sets slots 0 and 11; every other slot stays
        // false.
        if (damageImmune)
        {
            effectedList[0] = true;
            effectRunner.setter.DamageImmune(effectRunner, true);
        }

        if (criticalImmune)
        {
            effectedList[1] = true;
            effectRunner.setter.CriticalImmune(effectRunner, true);
        }

        if (tossImmune)
        {
            effectedList[2] = true;
            effectRunner.setter.TossImmune(effectRunner, true);
        }

        if (attackDownImmune)
        {
            effectedList[3] = true;
            effectRunner.setter.AttackDownImmune(effectRunner, true);
        }

        if (defenseDownImmune)
        {
            effectedList[4] = true;
            effectRunner.setter.DefenseDownImmune(effectRunner, true);
        }

        if (speedDownImmune)
        {
            effectedList[5] = true;
            effectRunner.setter.SpeedDownImmune(effectRunner, true);
        }

        if (moveProhibitionImmune)
        {
            effectedList[6] = true;
            effectRunner.setter.MoveProhibitionImmune(effectRunner, true);
        }

        if (attackProhibitionImmune)
        {
            effectedList[7] = true;
            effectRunner.setter.AttackProhibitionImmune(effectRunner, true);
        }

        if (healProhibitionImmune)
        {
            effectedList[8] = true;
            effectRunner.setter.HealProhibitionImmune(effectRunner, true);
        }

        if (trueDamageImmune)
        {
            effectedList[9] = true;
            effectRunner.setter.TrueDamageImmune(effectRunner, true);
        }

        if (percentDamageImmune)
        {
            effectedList[10] = true;
            effectRunner.setter.PercentDamageImmune(effectRunner, true);
        }

        if (stunImmune)
        {
            effectedList[11] = true;
            effectRunner.setter.StunImmune(effectRunner, true);
        }

        // Bleed, burn, freeze and poison map to slots 12 to 15, each passing its own PoisonType
        // value.
        if (bleedImmune)
        {
            effectedList[12] = true;
            effectRunner.setter.PoisonImmune(effectRunner, PoisonType.Bleeding,  true);
        }

        if (burnImmune)
        {
            effectedList[13] = true;
            effectRunner.setter.PoisonImmune(effectRunner, PoisonType.Burning,   true);
        }

        if (freezeImmune)
        {
            effectedList[14] = true;
            effectRunner.setter.PoisonImmune(effectRunner, PoisonType.Freezing, true);
        }

        if (poisonImmune)
        {
            effectedList[15] = true;
            effectRunner.setter.PoisonImmune(effectRunner, PoisonType.Poison,   true);
        }

        

        return effectedList;
    }

    

    /// <summary>
    /// Tests immuneToEverything as it is now, not slot 16 of the stored list, so the full revoke
    /// sequence runs whenever the field is set.
    /// </summary>
    public override void RemoveAppliedEffects(EffectRunner effectRunner)
    {
        if (immuneToEverything)
        {
            // Makes the same calls in the same order as the apply sequence, with false.
            effectRunner.setter.PoisonImmune(effectRunner, PoisonType.Freezing, false);
            effectRunner.setter.PoisonImmune(effectRunner, PoisonType.Poison, false);
            effectRunner.setter.PoisonImmune(effectRunner, PoisonType.Burning, false);
            effectRunner.setter.PoisonImmune(effectRunner, PoisonType.Bleeding, false);

            effectRunner.setter.StunImmune(effectRunner, false);
            effectRunner.setter.TrueDamageImmune(effectRunner, false);
            effectRunner.setter.PercentDamageImmune(effectRunner, false);
            effectRunner.setter.HealProhibitionImmune(effectRunner, false);
            effectRunner.setter.HealProhibitionImmune(effectRunner, false);
            effectRunner.setter.AttackProhibitionImmune(effectRunner, false);
            effectRunner.setter.MoveProhibitionImmune(effectRunner, false);
            effectRunner.setter.SpeedDownImmune(effectRunner, false);
            effectRunner.setter.AttackDownImmune(effectRunner, false);
            effectRunner.setter.DefenseDownImmune(effectRunner, false);
            effectRunner.setter.TossImmune(effectRunner, false);
            effectRunner.setter.DamageImmune(effectRunner, false);
            effectRunner.setter.CriticalImmune(effectRunner, false);
            effectRunner.setter.Shade(effectRunner, false);


            return;
        }

        // Because && stops when the bool is false, the stored list is indexed only for bools that
        // are set.
        if (damageImmune && effectRunner.effectedList[0])
        {
            effectRunner.setter.DamageImmune(effectRunner, false);
        }

        if (criticalImmune && effectRunner.effectedList[1])
        {
            effectRunner.setter.CriticalImmune(effectRunner, false);
        }

        if (tossImmune && effectRunner.effectedList[2])
        {
            effectRunner.setter.TossImmune(effectRunner, false);
        }

        if (attackDownImmune && effectRunner.effectedList[3])
        {
            effectRunner.setter.AttackDownImmune(effectRunner, false);
        }

        if (defenseDownImmune && effectRunner.effectedList[4])
        {
            effectRunner.setter.DefenseDownImmune(effectRunner, false);
        }

        if (speedDownImmune && effectRunner.effectedList[5])
        {
            effectRunner.setter.SpeedDownImmune(effectRunner, false);
        }

        if (moveProhibitionImmune && effectRunner.effectedList[6])
        {
            effectRunner.setter.MoveProhibitionImmune(effectRunner, false);
        }

        if (attackProhibitionImmune && effectRunner.effectedList[7])
        {
            effectRunner.setter.AttackProhibitionImmune(effectRunner, false);
        }

        if (healProhibitionImmune && effectRunner.effectedList[8])
        {
            effectRunner.setter.HealProhibitionImmune(effectRunner, false);
        }

        if (trueDamageImmune && effectRunner.effectedList[9])
        {
            effectRunner.setter.TrueDamageImmune(effectRunner, false);
        }

        if (percentDamageImmune && effectRunner.effectedList[10])
        {
            effectRunner.setter.PercentDamageImmune(effectRunner, false);
        }

        if (stunImmune && effectRunner.effectedList[11])
        {
            effectRunner.setter.StunImmune(effectRunner, false);
        }

        if (bleedImmune && effectRunner.effectedList[12])
        {
            effectRunner.setter.PoisonImmune(effectRunner, PoisonType.Bleeding, false);
        }

        if (burnImmune && effectRunner.effectedList[13])
        {
            effectRunner.setter.PoisonImmune(effectRunner, PoisonType.Burning, false);
        }

        if (freezeImmune && effectRunner.effectedList[14])
        {
            effectRunner.setter.PoisonImmune(effectRunner, PoisonType.Freezing, false);
        }

        if (poisonImmune && effectRunner.effectedList[15])
        {
            effectRunner.setter.PoisonImmune(effectRunner, PoisonType.Poison, false);
        }
    }

   
}
