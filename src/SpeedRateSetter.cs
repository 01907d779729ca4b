/*
 * Keeps the player's movement speed rate: it resets to a default on spawn, and each speed buff
 * adds its signed rate. Buffs are filed in four lists by sign and permanence. Only the
 * non-permanent ones drive EOnSpeed and EOnSlow, which feed the particle triggers; each raises
 * true when a buff is added and false once its list is empty. The two remove methods ask the
 * effect setter to drop every non-permanent buff of one sign.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpeedRateSetter : MonoBehaviour
{
    public Player player;
    public EffectSetter effectSetter;
    public FloatVariable defaultSpeedRate;
    [ReadOnly]public float speedRate;

    public List<EffectRunner> positiveBuffs;
    public List<EffectRunner> negativeBuffs;
    /// <summary>
    /// Permanent buffs are kept apart, so they show no speed or slow particles and stay out of the
    /// dispel scans.
    /// </summary>
    public List<EffectRunner> permanentPositiveBuffs;
    public List<EffectRunner> permanentNegativeBuffs;
    public ParticleSystemTrigger speedParticleSystem;
    public ParticleSystemTrigger slowParticleSystem;

    public delegate void DOnSlow(bool value);

    public event DOnSlow EOnSlow;
    
    public delegate void DOnSpeed(bool value);

    public event DOnSpeed EOnSpeed;
    private void Awake()
    {
        positiveBuffs = new List<EffectRunner>();
        negativeBuffs = new List<EffectRunner>();
        permanentNegativeBuffs = new List<EffectRunner>();
        permanentPositiveBuffs = new List<EffectRunner>();
        player.EOnSpawn += OnPlayerSpawned;

        if (slowParticleSystem != null)
        {
            EOnSlow+=slowParticleSystem.TriggerParticleSystem;
        }
        
        if (speedParticleSystem != null)
        {
            EOnSpeed+=speedParticleSystem.TriggerParticleSystem;
        }
        
        effectSetter.EOnRemoveSpeedDown+= RemoveSpeedDown;
        effectSetter.EOnRemoveSpeedUp+= RemoveSpeedUp;
        effectSetter.EOnSpeedRateChanged += OnSpeedRateChanged;
        
        // Called once with null, so the rate and lists are set before the first spawn event.
        OnPlayerSpawned(null);
    }

    public void OnSpeedRateChanged(EffectRunner effectRunner,Buff source, float rate, bool apply)
    {
        if (apply)
        {
            // A speedRate of zero or below is filed as a slow.
            if (source.speedRate>0)
            {
                if (source.permanent)
                {
                    permanentPositiveBuffs.Add(effectRunner);
                }
                else
                {
                    positiveBuffs.Add(effectRunner);
                    // Raised on every add, so with two speed-ups running, listeners hear true
                    // twice.
                    if (EOnSpeed!=null) EOnSpeed(true);
                }
            }
            else
            {
                if (source.permanent)
                {
                    permanentNegativeBuffs.Add(effectRunner);
                }
                else
                {
                    negativeBuffs.Add(effectRunner);
                    if (EOnSlow!=null) EOnSlow(true);
                }
            }
        }
        else
        {
            if (source.speedRate>0)
            {
                if (source.permanent)
                {
                    permanentPositiveBuffs.Remove(effectRunner);
                }
                else
                {
                    positiveBuffs.Remove(effectRunner);
                    // False is raised only when the last non-permanent buff of that sign leaves.
                    // Example: with two speed-ups, removing one leaves Count 1 and nothing is
                    // raised; removing the second raises false.
                    if (positiveBuffs.Count<=0)
                    {
                        if (EOnSpeed!=null) EOnSpeed(false);
                    }
            
                }
            }
            else
            {
                if (source.permanent)
                {
                    permanentNegativeBuffs.Remove(effectRunner);
                }
                else
                {
                    negativeBuffs.Remove(effectRunner);
                    if (negativeBuffs.Count<=0)
                    {
                        if (EOnSlow!=null) EOnSlow(false);
                    }
            
                }
            }
        }
        
        // The rate is added on both apply and removal, so undoing a buff depends on the removal
        // rate carrying the opposite sign. Example: +0.2 on apply and -0.2 on removal return to
        // the start.
        speedRate+=rate;
    }

    /// <summary>
    /// Only positiveBuffs is scanned, so it never holds a permanent buff. Removal takes the entry
    /// out, so the list is walked from its end.
    /// </summary>
    public void RemoveSpeedUp(EffectRunner effectRunner)
    {
        for (int a = positiveBuffs.Count - 1; a >= 0; a--)
        {
            if (!positiveBuffs[a].effect.permanent)
            {
                effectSetter.OnRemoveEffect(positiveBuffs[a]);
            }
        }
    }
    
    public void RemoveSpeedDown(EffectRunner effectRunner)
    {
        // Same end-first walk as RemoveSpeedUp, over the slows.
        for (int a = negativeBuffs.Count - 1; a >= 0; a--)
        {
            if (!negativeBuffs[a].effect.permanent)
            {
                effectSetter.OnRemoveEffect(negativeBuffs[a]);
            }
        }
    }

    public void OnPlayerSpawned(IOUtils.Spawnable spawnable)
    {
        // Uses the FloatVariable itself rather than .value, unlike the other setters; its implicit
        // conversion to float gives the same value.
        speedRate = defaultSpeedRate;
        // All four lists are emptied and both indicators turned off, so a new life starts with no
        // buffs on record.
        positiveBuffs.Clear();
        negativeBuffs.Clear();
        permanentNegativeBuffs.Clear();
        permanentPositiveBuffs.Clear();
        
        if (EOnSlow!=null)EOnSlow(false);
        if (EOnSpeed!=null)EOnSpeed(false);
    }
}
