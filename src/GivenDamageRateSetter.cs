/*
 * Tracks the player's outgoing damage multiplier as the default value plus the sum of every rate
 * delivered by EffectSetter's given-damage event. Each applied runner is also filed as positive or
 * negative by the sign of its Buff's rate, so the Remove methods can ask EffectSetter to end all
 * non-permanent runners of one kind. A spawn resets the rate to the default but leaves both lists
 * untouched.
 */
using System.Collections.Generic;
using UnityEngine;

public class GivenDamageRateSetter : MonoBehaviour {
    public Player player;
    public EffectSetter effectSetter;
    public FloatVariable defaultGivenDamageRate;
    [ReadOnly]
    public float         givenDamageRate;
    public List<EffectRunner> positiveBuffs;
    public List<EffectRunner> negativeBuffs;

    private void Awake() {
        positiveBuffs = new List<EffectRunner>();
        negativeBuffs = new List<EffectRunner>();

        player.EOnSpawn          += OnPlayerSpawned;
        effectSetter.EOnGivenDamageRate += OnGivenDamageRateChanged;
        // Called once here so the rate holds the default before any spawn event arrives.
        OnPlayerSpawned(null);
    } 

    public void OnGivenDamageRateChanged(EffectRunner effectRunner, Buff source, float rate, bool apply) {
        if(apply){
            if(source.givenDamageRate > 0)
                positiveBuffs.Add(effectRunner);
            else
                negativeBuffs.Add(effectRunner);
        }
        else{
            if(source.givenDamageRate > 0)
                positiveBuffs.Remove(effectRunner);
            else
                negativeBuffs.Remove(effectRunner);
        }

        givenDamageRate += rate;
    }

    public void RemoveGivenDamageUp(EffectRunner effectRunner) {
        for(int i = 0; i < positiveBuffs.Count; ++i){
            if(!positiveBuffs[i].effect.permanent){
                effectSetter.OnRemoveEffect(positiveBuffs[i]);
            }
        }
    }

    public void RemoveGivenDamageDown(EffectRunner effectRunner) {
        for(int i = 0; i < negativeBuffs.Count; ++i){
            if(!negativeBuffs[i].effect.permanent){
                effectSetter.OnRemoveEffect(negativeBuffs[i]);
            }
        }
    }

    public void OnPlayerSpawned(IOUtils.Spawnable spawnable){
        givenDamageRate = defaultGivenDamageRate.value;
    }
}
