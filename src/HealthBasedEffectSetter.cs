/*
 * Gathers damage bonuses that depend on an enemy's health ratio, merged into one entry for each
 * pair of condition and threshold. EffectSetter's health-based event adds a source's givenDamage
 * to the matching entry, or creates one, and removal subtracts it again. GetDamageRate gives other
 * code the bonus that applies against a given enemy. A spawn empties the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class HealthBasedEffectSetter : MonoBehaviour {
    public List<ConditionEffects> conditionEffects;
    public Player player;
    public EffectSetter effectSetter;
    /// <summary>
    /// Scratch result of GetConditionIndex for the current callback.
    /// </summary>
    private int index;
    private float enemyHealthRate;

    private void Awake() {
        conditionEffects = new List<ConditionEffects>();

        player.EOnSpawn += OnPlayerSpawn;
        effectSetter.EOnHealthBasedEffector += OnHealthBasedEffect;
    }

    public void OnHealthBasedEffect(EffectRunner effectRunner, HealthBasedEffector source, bool apply) {
        // Sources with the same condition and amount share an entry: Lower 0.3 with 0.1, then
        // Lower 0.3 with 0.15, gives one entry holding 0.25.
        index = GetConditionIndex(source);

        if(apply){
            if(index != -1)
                conditionEffects[index].givenDamageRate += source.givenDamage;
            else
                conditionEffects.Add(new ConditionEffects(source));
        }
        else{
            // An entry whose sum drops to zero stays in the list, and GetDamageRate passes over
            // it.
            conditionEffects[index].givenDamageRate -= source.givenDamage;
        }
    }

    /// <summary>
    /// Returns the rate of the first entry with a bonus whose condition holds, so entries do not
    /// stack and list order decides. Returns 0 when none match. For example, an enemy at 20 of 100
    /// gives 0.2, which matches Lower 0.3.
    /// </summary>
    public float GetDamageRate(HealthSetter enemyHealthSetter){
        // Both values are floats, so the result is a fraction; a maxHealth of zero yields infinity
        // or NaN, which no comparison below matches except Greater or GreaterEqual against
        // infinity.
        enemyHealthRate = enemyHealthSetter.health / enemyHealthSetter.maxHealth;

        for(int i = 0; i < conditionEffects.Count; ++i){
            if(conditionEffects[i].givenDamageRate == 0)
                continue;
            // Equal compares floats exactly, so it matches only ratios that land on the same
            // value, such as a full-health 1.0 against 1.
            if(conditionEffects[i].compareCondition == CompareCondition.Equal){
                if(enemyHealthRate == conditionEffects[i].compareAmount)
                    return conditionEffects[i].givenDamageRate;
            }
            else if(conditionEffects[i].compareCondition == CompareCondition.Greater){
                if(enemyHealthRate > conditionEffects[i].compareAmount)
                    return conditionEffects[i].givenDamageRate;
            }
            else if(conditionEffects[i].compareCondition == CompareCondition.GreaterEqual){
                if(enemyHealthRate >= conditionEffects[i].compareAmount)
                    return conditionEffects[i].givenDamageRate;
            }
            else if(conditionEffects[i].compareCondition == CompareCondition.Lower){
                if(enemyHealthRate < conditionEffects[i].compareAmount)
                    return conditionEffects[i].givenDamageRate;
            }
            else if(conditionEffects[i].compareCondition == CompareCondition.LowerEqual){
                if(enemyHealthRate <= conditionEffects[i].compareAmount)
                    return conditionEffects[i].givenDamageRate;
            }
        }

        return 0;
    }

    /// <summary>
    /// compareAmount is matched by exact float equality, so 0.3 and a computed 0.30000001 form
    /// separate entries.
    /// </summary>
    public int GetConditionIndex(HealthBasedEffector source){
        for(int i = 0; i < conditionEffects.Count; ++i){
            if(conditionEffects[i].compareCondition == source.compareCondition && conditionEffects[i].compareAmount == source.compareAmount)
                return i;
        }

        return -1;
    }

    public void OnPlayerSpawn(IOUtils.Spawnable spawnable){
        conditionEffects.Clear();
    }
}

/// <summary>
/// Starts with the first source's givenDamage; later sources with the same condition and amount are
/// summed into givenDamageRate by the setter.
/// </summary>
public class ConditionEffects{
    public CompareCondition compareCondition;
    public float compareAmount;
    public float givenDamageRate;

    public ConditionEffects(HealthBasedEffector healthBasedEffector){
        this.compareCondition = healthBasedEffector.compareCondition;
        this.compareAmount    = healthBasedEffector.compareAmount;
        this.givenDamageRate  = healthBasedEffector.givenDamage;
    }
}
