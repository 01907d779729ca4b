/*
 * Keeps the healing multiplier as the default plus every rate delivered by EffectSetter's
 * heal-rate event, filing each runner as heal-up or heal-down by the sign of its Buff's heal rate.
 * EffectSetter's remove-heal-up and remove-heal-down events trigger the Remove methods, which ask
 * EffectSetter to end every non-permanent runner of that kind. A zero rate is filed as heal-down.
 */
using System.Collections.Generic;
using UnityEngine;

public class HealRateSetter : MonoBehaviour {
    public Player player;
    public EffectSetter         effectSetter;
    public FloatVariable        defaultHealRate;
    [ReadOnly]
    public float healRate;
    public List<EffectRunner> positiveBuffs;
    public List<EffectRunner> negativeBuffs;

    private void Awake() {
        positiveBuffs = new List<EffectRunner>();
        negativeBuffs = new List<EffectRunner>();

        player.EOnSpawn       += OnPlayerSpawned;
        effectSetter.EOnHealRateChanged += OnHealRateChanged;
        effectSetter.EOnRemoveHealUp += RemoveHealUp;
        effectSetter.EOnRemoveHealDown += RemoveHealDown;
        OnPlayerSpawned(null);
    }

    public void OnHealRateChanged(EffectRunner effectRunner, Buff source, float rate, bool apply) {
        if(apply){
            if(source.healRate > 0)
                positiveBuffs.Add(effectRunner);
            else
                negativeBuffs.Add(effectRunner);
        }
        else{
            if(source.healRate > 0)
                positiveBuffs.Remove(effectRunner);
            else
                negativeBuffs.Remove(effectRunner);
        }

        healRate += rate;
    }

    public void RemoveHealUp(EffectRunner effectRunner) {
        // Walks from the end so that, if ending a runner drops it from this list through the
        // apply=false callback, no unvisited entry shifts into an index already passed.
        for(int i = positiveBuffs.Count - 1; i >= 0; --i){
            if(!positiveBuffs[i].effect.permanent){
                effectSetter.OnRemoveEffect(positiveBuffs[i]);
            }
        }
    }

    public void RemoveHealDown(EffectRunner effectRunner) {
        for(int i = negativeBuffs.Count - 1; i >= 0; --i){
            if(!negativeBuffs[i].effect.permanent){
                effectSetter.OnRemoveEffect(negativeBuffs[i]);
            }
        }
    }

    public void OnPlayerSpawned(IOUtils.Spawnable spawnable){
        healRate = defaultHealRate.value;
    }
}
