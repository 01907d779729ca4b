/*
 * Turns incoming hits from the EffectSetter into final damage for this object and announces the
 * outcome through events. A normal hit is scaled by the attacker's attack against this object's
 * penetrated defence, halved, adjusted by additive rate modifiers, multiplied on a critical and
 * floored at 2. It is then either reflected or reported, along with any true damage. Percentage
 * hits are computed from this object's health instead.
 */
using IOUtils;

using UnityEngine;

public class TakenDamageCalculator : MonoBehaviour
{
    public Spawnable spawnable;
    public EffectSetter effectSetter;
    public HealthSetter healthSetter;
    public DefenseRateSetter defenseRateSetter;
    public BaseDefenseSetter defenseSetter;
    public DodgeSetter dodgeSetter;
    public DamageReflectorSetter reflectorSetter;
    public TakenCriticalDamageSetter takenCriticalDamageSetter;
    public TypeBasedEffectSetter typeBasedEffectSetter;
    public TakenDamageRateSetter takenDamageRateSetter;
    public delegate void DOnPlayerGotDamage(EffectRunner effectRunner, Damager source, float damage, bool critical);
    public event DOnPlayerGotDamage EOnPlayerGotDamage;
    public delegate void DOnPlayerReflectedDamage(EffectRunner effectRunner, float damage, EqualReflectors reflector);
    public event DOnPlayerReflectedDamage EOnPlayerReflectedDamage;
    public delegate void DOnPlayerGotPercentDamage(EffectRunner effectRunner, Healer source, float damage);
    public event DOnPlayerGotPercentDamage EOnPlayerGotPercentDamage;
    public delegate void DOnPlayerGotTrueDamage(EffectRunner effectRunner, float damage);
    public event DOnPlayerGotTrueDamage EOnPlayerGotTrueDamage;
    [Tooltip("attack/defense oranlarının hangi sayıdan sonra değişeceğini belirler")]
    public float threshholdValue;
    EqualReflectors reflector;
    float defense;
    float damage;
    bool critical;
    float damagerAttack;
    float damageIncreaseAndReducerEffects;
    float additionalDamage;
    float percentDamage;
    float rand;

    void Awake()
    {
        effectSetter.EOnDamageTaken += OnAttempToAttack;
        effectSetter.EOnPercentDamage += OnPercentDamage;
    }
    public void OnAttempToAttack(EffectRunner effectRunner,Damager source, float skillDamage)
    {
        damageIncreaseAndReducerEffects = 0;
        damagerAttack = effectRunner.effectorPlayer.givenDamageCalculator.GetAttack();
        critical = effectRunner.effectorPlayer.givenDamageCalculator.CriticalHit();
        defense = defenseSetter.defense;
        // Penetration is subtracted as a flat amount first, then applied as a rate. For example,
        // defence 50, penetration 10 and rate 0.2 without a rate setter give 40 * 0.8 = 32; with a
        // rate setter the factor becomes defenseRate minus the penetration rate.
        defense -= effectRunner.effectorPlayer.armorPenetrationSetter.armorPenetration;
        if (defenseRateSetter != null)
        {
            defense *= (defenseRateSetter.defenseRate - effectRunner.effectorPlayer.armorPenetrationSetter.armorPenetrationRate);
        }
        else
        {
            defense -= (defense * effectRunner.effectorPlayer.armorPenetrationSetter.armorPenetrationRate);
        }
        // Defence counts as at least 1 after penetration, so the ratios below stay finite and positive.
        defense = Mathf.Max(defense, 1f);
        if (damagerAttack == defense)
        {
            damage = source.damage;
        }
        // Above threshholdValue times defence, the ratio attack/defence is reduced by (attack -
        // defence * threshold) / attack. With threshold 2, defence 10, attack 30 and source damage
        // 30, that gives 30 * (3 - 10/30) = 80; attack 15 takes the next branch for 30 * 1.5 = 45.
        if (damagerAttack > defense * threshholdValue)
        {
            damage = source.damage * ((damagerAttack / defense) - ((damagerAttack - (defense * threshholdValue)) / damagerAttack));
        }
        else if (damagerAttack > defense)
        {
            damage = source.damage * damagerAttack / defense;
        }
        else if (damagerAttack * threshholdValue < defense)
        {
            damage = source.damage * ((damagerAttack / defense) + ((defense - (damagerAttack * threshholdValue)) / defense));
        }
        else
        {
            damage = source.damage * (damagerAttack / defense);
        }

        // The result is halved before any modifiers, so the 80 above becomes 40.
        damage = damage / 2;
        // Each rate adds a share of the halved damage, so the modifiers stack additively: a taken
        // rate of 0.1 and a given rate of 0.2 on 40 add 4 and 8, for 52.
        if (takenDamageRateSetter != null)
        {
            damageIncreaseAndReducerEffects += (damage * takenDamageRateSetter.takenDamageRate);
        }
        if (effectRunner.effectorPlayer.givenDamageRateSetter != null)
        {
            damageIncreaseAndReducerEffects += (damage * effectRunner.effectorPlayer.givenDamageRateSetter.givenDamageRate);
        }
        if (typeBasedEffectSetter != null)
        {
            // The net type bonus is the attacker's given rate against this object's race minus
            // this object's taken rate against the attacker's race.
            damageIncreaseAndReducerEffects += (damage * (effectRunner.effectorPlayer.typeBasedEffectSetter.GetGivenDamageRate(spawnable.race) - typeBasedEffectSetter.GetTakenDamageRate(effectRunner.effectorPlayer.race)));
        }
        if (effectRunner.effectorPlayer.healthBasedEffectSetter != null)
        {
            // The attacker's bonus, by this object's health.
            damageIncreaseAndReducerEffects += (damage * effectRunner.effectorPlayer.healthBasedEffectSetter.GetDamageRate(healthSetter));
        }
        damage += damageIncreaseAndReducerEffects;

        // The critical multiplier applies after the additive modifiers and includes this object's
        // taken critical rate when it has one.
        if (critical)
        {
            if (takenCriticalDamageSetter != null)
            {
                damage *= (effectRunner.effectorPlayer.givenDamageCalculator.criticalDamageSetter.criticalDamage + takenCriticalDamageSetter.takenCriticalDamageRate);
            }
            else
            {
                damage *= (effectRunner.effectorPlayer.givenDamageCalculator.criticalDamageSetter.criticalDamage);
            }

        }
        // However weak or reduced, a hit deals at least 2.
        if (damage <= 2)
        {
            damage = 2;
        }

        // Reflection is rolled only after the damage is final. A reflected hit raises only the
        // reflected event and returns, so no damage event, dealt-damage report or true damage
        // follows.
        if (reflectorSetter != null)
        {
            reflector = Relfected();
            if (reflector != null)
            {
                EOnPlayerReflectedDamage(effectRunner, damage, reflector);

                return;
            }
        }
        EOnPlayerGotDamage(effectRunner, source, damage, critical);
        if (effectRunner.effectorPlayer != null)
        {
            effectRunner.effectorPlayer.DealedDamage(spawnable, damage);
        }
        // True damage is a separate flat amount from the attacker, reported in its own event after
        // the normal hit.
        if (effectRunner.effectorPlayer.trueDamageSetter.trueDamage != 0)
        {
            EOnPlayerGotTrueDamage(effectRunner, effectRunner.effectorPlayer.trueDamageSetter.trueDamage);
        }

    }
    /// <summary>
    /// Percentage hits skip defence and modifiers: with max health 200, health 150 and amount 0.1,
    /// percentage gives 20, percentageOfLost 5 and percentageOfRemain 15.
    /// </summary>
    public void OnPercentDamage(EffectRunner effectRunner, Healer source)
    {
        if (source.healType == HealType.percentage)
        {
            percentDamage = healthSetter.maxHealth * source.percentageHealAmount;
        }
        else if (source.healType == HealType.percentageOfLost)
        {
            percentDamage = (healthSetter.maxHealth - healthSetter.health) * source.percentageHealAmount;
        }
        else if (source.healType == HealType.percentageOfRemain)
        {
            percentDamage = healthSetter.health * source.percentageHealAmount;
        }
        EOnPlayerGotPercentDamage(effectRunner,source, percentDamage);
        if (effectRunner.effectorPlayer != null)
        {
            effectRunner.effectorPlayer.DealedDamage(spawnable, percentDamage);
        }
    }
    /// <summary>
    /// Each reflector gets its own roll in list order and the first success wins, so two reflectors
    /// at 0.5 reflect 75% of hits overall. The float Random.Range includes 1, so a chance of 1
    /// always reflects.
    /// </summary>
    private EqualReflectors Relfected()
    {
        for (int a = 0; a < reflectorSetter.reflectors.Count; a++)
        {
            rand = Random.Range(0f, 1f);
            if (rand <= reflectorSetter.reflectors[a].reflectChance)
            {
                return reflectorSetter.reflectors[a];
            }

        }
        return null;
    }

}
/// <summary>
/// Pairs a damage amount with whether it was critical.
/// </summary>
public class DamageType
{
    public float damage;
    public bool criticalHit;

    public DamageType(float damage, bool criticalHit)
    {
        this.damage = damage;
        this.criticalHit = criticalHit;
    }
}
