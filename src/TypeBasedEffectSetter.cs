/*
 * Keeps, per target type, the damage rates the player gives and takes against that type. Applying
 * an effect adds its given and taken damage to the entry for its type, creating the entry on first
 * use. Removing subtracts them. The getters return 0 for a type with no entry, and respawn clears
 * every entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
public class TypeAndEffect
{
    public StringVariable typeName;
    public float givenDamageRate;
    public float takenDamageRate;

    public TypeAndEffect(TypeBasedEffector typeBasedEffector)
    {
        typeName = typeBasedEffector.typeName;
        givenDamageRate = typeBasedEffector.givenDamage;
        takenDamageRate = typeBasedEffector.takenDamage;
    }
    
}
public class TypeBasedEffectSetter : MonoBehaviour
{
    public List<TypeAndEffect> typeEffects;

    public Player player;
    public EffectSetter effectSetter;
    
    /// <summary>
    /// Scratch field reused by each lookup and overwritten on every call.
    /// </summary>
    private int index;

    private void Awake()
    {
        typeEffects = new List<TypeAndEffect>();
        player.EOnSpawn += OnPlayerRespawn;
        effectSetter.EOnTypeBasedEffect += OnTypeBasedEffect;

    }

    public void OnTypeBasedEffect(EffectRunner effectRunner, TypeBasedEffector source, bool apply)
    {
        // The lookup happens before the branch, so removal uses the entry found for the effect's
        // type.
        index= GetIndexOfType(source.typeName);
        if (apply)
        {
            
            if (index!=-1)
            {
                typeEffects[index].givenDamageRate += source.givenDamage;
                typeEffects[index].takenDamageRate += source.takenDamage;
            }
            else
            {
                typeEffects.Add(new TypeAndEffect(source));
            }
        }
        else
        {
            typeEffects[index].givenDamageRate -= source.givenDamage;
            typeEffects[index].takenDamageRate -= source.takenDamage;
        }

    }

    public float GetGivenDamageRate(StringVariable typeName)
    {
        index= GetIndexOfType(typeName);
        if (index!=-1)
        {
            return typeEffects[index].givenDamageRate;
        }

        return 0;
    }

    public float GetTakenDamageRate(StringVariable typeName)
    {
        index= GetIndexOfType(typeName);
        if (index!=-1)
        {
            return typeEffects[index].takenDamageRate;
        }

        return 0;
    }

    public int GetIndexOfType(StringVariable typeName)
    {
        for (int a = 0; a < typeEffects.Count; a++)
        {
            // Linear scan where the first match wins; -1 means no entry.
            if (typeEffects[a].typeName==typeName)
            {
                return a;
            }
        }

        return -1;
    }

    public void OnPlayerRespawn(IOUtils.Spawnable spawnable)
    {
        // Clearing drops all totals, so every type reads 0 until an effect applies again.
        typeEffects.Clear();
    }
}
