/*
 * Tracks the player's attack rate as a default plus the sum of applied buff deltas, and sorts buff
 * runners by sign so one kind can be stripped at once. EffectSetter reports rate changes and strip
 * requests, and spawning resets the rate.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public class AttackRateSetter : MonoBehaviour
{
    public Player player;
    public EffectSetter effectSetter;
    public FloatVariable defaultAttackRate;


    public List<EffectRunner> positiveBuffs;
    public List<EffectRunner> negativeBuffs;

    [ReadOnly]
    public float attackRate;

    private void Awake()
    {
        positiveBuffs = new List<EffectRunner>();
        negativeBuffs = new List<EffectRunner>();
        player.EOnSpawn += new IOUtils.Spawnable.DOnSpawn(OnPlayerSpawned);
        effectSetter.EOnDamageRateChanged += new EffectSetter.DOnDamageRateChanged(OnDamageRateChanged);
        effectSetter.EOnRemoveAttackUp += new EffectSetter.DOnRemoveAttackUp(RemoveAttackUp);
        effectSetter.EOnRemoveAttackDown += new EffectSetter.DOnRemoveAttackDown(RemoveAttackDown);
        // Seeds attackRate with the default before any spawn event.
        OnPlayerSpawned(null);
    }

    public void OnDamageRateChanged(EffectRunner effectRunner, Buff source, float rate, bool apply)
    {
        if (apply)
        {
            // A zero attackRate files the runner as negative.
            if (source.attackRate > 0)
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
            if (source.attackRate > 0)
            {
                positiveBuffs.Remove(effectRunner);
            }
            else
            {
                negativeBuffs.Remove(effectRunner);
            }
        }
        // The same addition runs on apply and on removal, so the sign of rate alone decides the
        // direction: default 1.0 with rate 0.2 gives 1.2.
        attackRate += rate;
    }

    public void RemoveAttackUp(EffectRunner effectRunner)
    {
        // Walks backwards so indices stay valid if a removal shrinks the list; permanent buffs are
        // kept.
        for (int i = positiveBuffs.Count - 1; i >= 0; i--)
        {
            if (!positiveBuffs[i].effect.permanent)
            {
                effectSetter.OnRemoveEffect(positiveBuffs[i]);
            }
        }
    }

    public void RemoveAttackDown(EffectRunner effectRunner)
    {
        for (int i = negativeBuffs.Count - 1; i >= 0; i--)
        {
            if (!negativeBuffs[i].effect.permanent)
            {
                effectSetter.OnRemoveEffect(negativeBuffs[i]);
            }
        }
    }

    public void OnPlayerSpawned(IOUtils.Spawnable spawnable)
    {
        // Only the rate resets; the buff lists keep their entries.
        attackRate = defaultAttackRate.value;
    }
}
