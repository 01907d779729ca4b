/*
 * Tracks the defense rate as a default plus summed buff deltas, and sorts buff runners by the sign
 * of their defenseRate so increases or decreases can be stripped together. EffectSetter reports
 * changes and strip requests; spawning resets only the rate.
 */
using System.Collections.Generic;
using UnityEngine;

public class DefenseRateSetter : MonoBehaviour
{
    public Player player;
    public EffectSetter effectSetter;
    public FloatVariable defaultDefenseRate;
    [ReadOnly]
    public float defenseRate;

    [ReadOnly]
    public bool defenseDecreaseImmune;
    [ReadOnly]
    public bool defenseIncreaseImmune;

    public List<EffectRunner> positiveBuffs;
    public List<EffectRunner> negativeBuffs;

    private void Awake()
    {
        positiveBuffs = new List<EffectRunner>();
        negativeBuffs = new List<EffectRunner>();
        player.EOnSpawn += new IOUtils.Spawnable.DOnSpawn(OnPlayerSpawned);
        effectSetter.EOnRemoveDefenseUp += new EffectSetter.DOnRemoveDefenseUp(RemoveDefenseUp);
        effectSetter.EOnRemoveDefenseDown += new EffectSetter.DOnRemoveDefenseDown(RemoveDefenseDown);
        effectSetter.EOnDefenseRateChanged += new EffectSetter.DOnDefenseRateChanged(OnDefenseRateChanged);
        // Seeds defenseRate before the first spawn.
        OnPlayerSpawned(null);
    }

    public void OnDefenseRateChanged(EffectRunner effectRunner, Buff source, float rate, bool apply)
    {
       if (apply)
        {
            // A zero defenseRate files the runner as negative.
            if (source.defenseRate > 0)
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
            if (source.defenseRate > 0)
            {
                positiveBuffs.Remove(effectRunner);
            }
            else
            {
                negativeBuffs.Remove(effectRunner);
            }
        }
        // Runs on both apply and removal, so the sign of rate sets the direction: default 1.0 with
        // rate -0.25 gives 0.75.
        defenseRate += rate;
    }

    public void RemoveDefenseUp(EffectRunner effectRunner)
    {
        // Walks backwards so indices stay valid if a removal shrinks the list; permanent buffs are
        // skipped.
        for (int i = positiveBuffs.Count - 1; i >= 0; i--)
        {
            if (!positiveBuffs[i].effect.permanent)
            {
                effectSetter.OnRemoveEffect(positiveBuffs[i]);
            }
        }
    }

    public void RemoveDefenseDown(EffectRunner effectRunner)
    {
        // Same walk as RemoveDefenseUp, over negativeBuffs.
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
        // The buff lists are not cleared here.
        defenseRate = defaultDefenseRate.value;
    }
}
