/*
 * Abstract ScriptableObject base for effects. It holds flags and timings for the code that runs
 * effects, and declares ApplyEffect and RemoveAppliedEffects, which each subclass implements
 * against an EffectRunner.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class Effect : ScriptableObject
{
    /// <summary>
    /// None of these fields are read in this class; their behaviour depends on the code that runs
    /// effects.
    /// </summary>
    [Header("Effect Attributes")]
    public bool dontRemoveOnDie;
    public bool unstoppable;
    public bool permanent;
    public float effectAfterTime;

    public float effectTime;

    [Tooltip("Like heal and damagers they musn't be remove and they remove after usage")]
    public bool instantEffect;
    public bool removeEffetsAfterEffectTime;
    public bool removeEffectOnExitArea;
    public bool removeEffectOnSkillObjeDie;
    public bool ifThereIsSameEffectDontApply;
    [Tooltip("By Same Player")]
    public bool ifThereIsSameEffectBySameEffectorDontApply;
    
    [Header("ParentEffect")]
    public bool parentEffect;
    [Tooltip("Effectin parente bağlı silineceğini mi yoksa childların bitişi ile mi silineceğini belirler")]
    public bool dontRemoveUntilChildrenDone;

    [Header("Text")]
    public bool dontShowText;
    public bool useSpecialDescription;
    public string description;

    public bool useSpecialColor;
    public Color specialColor;

    /// <summary>
    /// Each subclass defines what it applies through the runner and what its returned list of bools
    /// holds.
    /// </summary>
    public abstract List<bool> ApplyEffect(EffectRunner effectRunner);
    public abstract void RemoveAppliedEffects(EffectRunner effectRunner);

    


}
