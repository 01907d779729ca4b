/*
 * Holds the player's taken damage rate: a default on spawn plus the signed rate of each buff.
 * Buffs are filed into positive and negative lists by the sign of their takenDamageRate, for the
 * two remove methods.
 */
using System.Collections.Generic;
using UnityEngine;

public class TakenDamageRateSetter : MonoBehaviour
{
    public Player player;
    public EffectSetter effectSetter;
    public FloatVariable defaultTakenDamageRate;
    [ReadOnly]public float takenDamageRate;

    public List<EffectRunner> positiveBuffs;
    public List<EffectRunner> negativeBuffs;
    private void Awake()
    {
        positiveBuffs = new List<EffectRunner>();
        negativeBuffs = new List<EffectRunner>();
        player.EOnSpawn += OnPlayerSpawned;
        effectSetter.EOnTakenDamageRate += OnTakenDamageRateChanged;
        // Called once with null, so the rate has its default before the first spawn event.
        OnPlayerSpawned(null);
    }

    public void OnTakenDamageRateChanged(EffectRunner effectRunner, Buff source, float rate, bool apply)
    {
        
        if (apply)
        {
            // A takenDamageRate of zero is filed as negative.
            if (source.takenDamageRate>0)
            {
                positiveBuffs.Add(effectRunner);

            }
            else
            {
                negativeBuffs.Add(effectRunner);
            }
        }
        else
        {
            if (source.takenDamageRate > 0)
            {
                positiveBuffs.Remove(effectRunner);
            }
            else
            {
                negativeBuffs.Remove(effectRunner);
            } 
        }
        
        // The rate is added on both apply and removal, so the removal's rate has to carry the
        // opposite sign. Example: 1.0 plus 0.3, then minus 0.3, returns to 1.0.
        takenDamageRate+=rate;
    }

    public void RemoveTakenDamageUp(EffectRunner effectRunner)
    {
        for (int a = 0; a < positiveBuffs.Count; a++)
        {
            if (!positiveBuffs[a].effect.permanent)
            {
                effectSetter.OnRemoveEffect(positiveBuffs[a]);
            }
        }
    }
    
    public void RemoveTakenDamageDown(EffectRunner effectRunner)
    {
        for (int a = 0; a < negativeBuffs.Count; a++)
        {
            if (!negativeBuffs[a].effect.permanent)
            {
                effectSetter.OnRemoveEffect(negativeBuffs[a]);
            }
        }
    }

    public void OnPlayerSpawned(IOUtils.Spawnable spawnable)
    {
        // Only the rate resets here; the two lists keep their entries.
        takenDamageRate = defaultTakenDamageRate.value;
    }
}
