/*
 * Reflects part of the damage the player takes back at the effect's source. Reflector effects are
 * grouped by damageSituation into EqualReflectors, the groups are kept ordered by reflectAmount,
 * and each group merges its members' values. When TakenDamageCalculator reports a reflected hit,
 * the group's share is dealt to the attacker and any remainder goes to EOnPlayerGotDamage.
 * Spawning clears all groups.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DamageReflectorSetter : MonoBehaviour
{
    public Player player;
    public EffectSetter effectSetter;
    public TakenDamageCalculator takenDamageCalculator;
    /// <summary>
    /// Groups run from highest to lowest reflectAmount, as it stood when each group was inserted.
    /// </summary>
    public List<EqualReflectors> reflectors;
    /// <summary>
    /// Scratch flag that records whether a new group found an insert position.
    /// </summary>
    private bool placed;
    public delegate void DOnDamageReflected(float reflectedDamageAmount);
    public event DOnDamageReflected EOnDamageReflected;
    public delegate void DOnPlayerGotDamage(EffectRunner effectRunner, float damage);
    public event DOnPlayerGotDamage EOnPlayerGotDamage;

    EqualReflectors currentReflectors;
    float reflectedAmount;

    void Awake()
    {
        player.EOnSpawn += new IOUtils.Spawnable.DOnSpawn(OnPlayerSpawned);
        takenDamageCalculator.EOnPlayerReflectedDamage += new TakenDamageCalculator.DOnPlayerReflectedDamage(OnReflectedDamage);
        effectSetter.EOnDamageReflector += new EffectSetter.DOnDamageReflector(OnNewReflectorAdded);
        reflectors = new List<EqualReflectors>();
    }

    void OnNewReflectorAdded(EffectRunner effectRunner, DamageReflector source, bool value)
    {
        if (value)
        {
            // A source joins the first group with the same damageSituation.
            currentReflectors = FindEqualReflectors(source);

            if (currentReflectors != null)
            {
                currentReflectors.AddReflector(source, effectRunner);
            }
            else
            {
                placed = false;
                // Inserts before the first group with a smaller reflectAmount, e.g. groups 0.5 and
                // 0.2 with a new 0.3 become 0.5, 0.3, 0.2; if none is smaller, the new group goes
                // last.
                for (int i = 0; i < reflectors.Count; i++)
                {
                    if (reflectors[i].reflectAmount < source.reflectAmount)
                    {
                        reflectors.Insert(i, new EqualReflectors(source, effectRunner));
                        placed = true;
                        break;
                    }
                }
                if (!placed)
                {
                    reflectors.Add(new EqualReflectors(source, effectRunner));
                }
            }
        }  
        else
        {
            currentReflectors = FindEqualReflectors(source);

            if (currentReflectors != null)
            {
                // A group whose last reflector is removed leaves the list.
                currentReflectors.RemoveReflector(source, effectRunner);
                if (currentReflectors.reflectors.Count == 0)
                {
                    reflectors.Remove(currentReflectors);
                }
            }
            else
            {
                Debug.Log("ERROR: DamageReflectorSetter.OnNewReflectorAdded() - Silinmek istenen reflector mevcut değil");
            }
        }  
    }

    EqualReflectors FindEqualReflectors(DamageReflector source)
    {
        for (int i = 0; i < reflectors.Count; i++)
        {
            // Compares against the group's first reflector; emptied groups have left the list.
            if (reflectors[i].CheckEqualReflector(source))
            {
                return reflectors[i];
            }
        }

        return null;
    }

    private void OnPlayerSpawned(IOUtils.Spawnable spawnable)
    {
        reflectors.Clear();
    }

    /// <summary>
    /// Receives the group chosen by TakenDamageCalculator together with the raw incoming damage.
    /// </summary>
    public void OnReflectedDamage(EffectRunner effectRunner, float damage, EqualReflectors reflector)
    {
        // reflectAmount is a fraction of the hit: 0.3 of 100 damage sends 30 to the attacker's
        // health setter.
        reflectedAmount = reflector.reflectAmount * damage;
        effectRunner.effectorPlayer.healthSetter.OnGotDamage(player, reflectedAmount);
        EOnDamageReflected(reflectedAmount);
        // dontTakeDamage passes nothing on; takeRemainFromReflected passes the 70 left in that
        // example; AffectNone passes the full 100.
        if (reflector.damageSituation == DamageSituation.dontTakeDamage)
        {
            return;
        }
        else if (reflector.damageSituation == DamageSituation.takeRemainFromReflected)
        {
            EOnPlayerGotDamage(effectRunner, damage - reflectedAmount);
            
        }
        else if (reflector.damageSituation == DamageSituation.AffectNone)
        {
            EOnPlayerGotDamage(effectRunner, damage);
        }
    }
}

[Serializable()]
public class EqualReflectors
{
    /// <summary>
    /// Summed only across dontTakeDamage members.
    /// </summary>
    public float reflectChance;
    /// <summary>
    /// Summed only across AffectNone members; other groups keep their first member's value.
    /// </summary>
    public float reflectAmount;
    public DamageSituation damageSituation;
    /// <summary>
    /// Reflectors and runners are added and removed in pairs.
    /// </summary>
    public List<DamageReflector> reflectors;
    public List<EffectRunner> runners;
    public EqualReflectors(DamageReflector reflector, EffectRunner runner)
    {
        reflectAmount = reflector.reflectAmount;
        reflectChance = reflector.reflectChance;
        damageSituation = reflector.damageSituation;
        reflectors = new List<DamageReflector>();
        runners = new List<EffectRunner>();
        reflectors.Add(reflector);
        runners.Add(runner);
    }

    /// <summary>
    /// Members of other situations only join the lists.
    /// </summary>
    public void AddReflector(DamageReflector reflector, EffectRunner runner)
    {
        if (reflector.damageSituation == DamageSituation.dontTakeDamage)
        {
            reflectChance += reflector.reflectChance;
        }
        else if (reflector.damageSituation == DamageSituation.AffectNone)
        {
            reflectAmount += reflector.reflectAmount;
        }

        reflectors.Add(reflector);
        runners.Add(runner);
    }

    /// <summary>
    /// Mirrors AddReflector, so the summed values fall back when a member leaves.
    /// </summary>
    public void RemoveReflector(DamageReflector reflector, EffectRunner runner)
    {
        if (reflector.damageSituation == DamageSituation.dontTakeDamage)
        {
            reflectChance -= reflector.reflectChance;
        }
        else if (reflector.damageSituation == DamageSituation.AffectNone)
        {
            reflectAmount -= reflector.reflectAmount;
        }
        reflectors.Remove(reflector);
        runners.Remove(runner);
    }

    /// <summary>
    /// Only damageSituation decides membership; reflectAmount and reflectChance are not compared.
    /// </summary>
    public bool CheckEqualReflector(DamageReflector reflector)
    {
        if(reflector.damageSituation == reflectors[0].damageSituation)
        {
            return true;
        }
        return false;
    }
}
