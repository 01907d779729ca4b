/*
 * Keeps a count of active reasons the player cannot attack and turns every change of it into an
 * enable or disable event. Tosses, skill locks and prohibitor effects raise or lower the count
 * through UnableToAttack and EnableToAttack, and each of these then calls CheckEnableToAttack.
 * Prohibitor effect runners are also kept in a list that drives the silence event. A player
 * respawn clears both the count and the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AttackAbilitySetter : MonoBehaviour
{
    /// <summary>
    /// Number of outstanding prohibitions; attacking is allowed only while it is 0.
    /// </summary>
    [ReadOnly]
    public int attackProhibitorCount;

    public delegate void DEnableToAttack();
    public event DEnableToAttack EOnEnableToAttack;
    public delegate void DUnableToAttack(bool createText);
    public event DUnableToAttack EOnUnableToAttack;

    public TossingSetter tossingSetter;
    public List<EffectRunner> prohibitors;
    public Player player;
    public EffectSetter effectSetter;
    public SkillController skillController;
    public ParticleSystemTrigger particleSystemTrigger;

    public void EnableToAttack()
    {
        attackProhibitorCount--;
        CheckEnableToAttack(false);
    }

    public void UnableToAttack(bool createText)
    {
        attackProhibitorCount++;
        CheckEnableToAttack(createText);
    }

    /// <summary>
    /// Raises EOnUnableToAttack while any prohibition remains, else EOnEnableToAttack; e.g. with a
    /// count of 2, one EnableToAttack leaves 1 and fires EOnUnableToAttack(false) again.
    /// </summary>
    public void CheckEnableToAttack(bool  createText)
    {
        if (attackProhibitorCount > 0)
        {
            if(EOnUnableToAttack != null)
            {
                EOnUnableToAttack(createText);
            }
        }
        else
        {
            // An extra enable that drove the count below zero is clamped back to 0 here.
            attackProhibitorCount = 0;
            if (EOnEnableToAttack != null)
            {
                EOnEnableToAttack();
            }
        }
    }

    void Awake()
    {
        prohibitors = new List<EffectRunner>();

        tossingSetter.EOnTossed += new TossingSetter.DOnTossed(OnToss);
        tossingSetter.EOnTossedEnd += new TossingSetter.DOnTossedEnd(TossEnd);
        effectSetter.EOnAttackProhibitor += new EffectSetter.DOnAttackProhibitor(AttackProhibitor);
        effectSetter.EOnRemoveMoveAndAttackProhibitor += new EffectSetter.DOnRemoveMoveAndAttackProhibitor(OnRemoveProhibitors);
        effectSetter.EOnRemoveSilence += new EffectSetter.DOnRemoveSilence(OnRemoveProhibitors);
        skillController.ESkillUsageLocked += new SkillController.DSkillUsageLocked(UnableToAttack);
        skillController.ESkillUsageUnlocked += new SkillController.DSkillUsageUnlocked(EnableToAttack);

        if(particleSystemTrigger != null)
        {
            // Silence changes are wired to the particle effect only when a trigger is assigned.
            EOnSilence += particleSystemTrigger.TriggerParticleSystem;
        }

        player.EOnSpawn += new IOUtils.Spawnable.DOnSpawn(OnPlayerRespawn);
    }

    public void AttackProhibitor(EffectRunner effectRunner, Prohibitor source, bool value)
    {
        if (!value)
        {
            prohibitors.Remove(effectRunner);
            // Silence ends only once the last tracked prohibitor runner is gone.
            if (prohibitors.Count <= 0)
            {
                if (EOnSilence != null)
                {
                    EOnSilence(false);
                }
            }
            EnableToAttack();
        }
        else
        {
            prohibitors.Add(effectRunner);
            if(EOnSilence != null)
            {
                EOnSilence(true);
            }
            // Text is requested unless the prohibitor asks to hide it.
            if (source.dontShowText)
            {
                UnableToAttack(false);
            }
            else
            {
                UnableToAttack(true);
            }
        }
            
    }

    public delegate void DOnSilence(bool value);
    public event DOnSilence EOnSilence;

    /// <summary>
    /// A toss start blocks attacks without text; OnToss(false) and TossEnd are each a separate
    /// decrement.
    /// </summary>
    public void OnToss(bool value)
    {
        if (!value)
        {
            EnableToAttack();
        }
        else
        {
            UnableToAttack(false);
        }
    }

    public void TossEnd()
    {
        EnableToAttack();
    }

    public void OnRemoveProhibitors(EffectRunner effectRunner)
    {
        // Walks backwards so unvisited indices stay valid if a removal shrinks the list; the
        // argument is ignored and permanent effects stay.
        for (int i = prohibitors.Count - 1; i >= 0; i--)
        {
            if (!prohibitors[i].effect.permanent)
            {
                effectSetter.OnRemoveEffect(prohibitors[i]);
            }
        }
    }

    public void OnPlayerRespawn(IOUtils.Spawnable spawnable)
    {
        attackProhibitorCount = 0;
        if(EOnSilence != null)
        {
            EOnSilence(false);
        }
        prohibitors.Clear();
        // With the count at 0 this fires EOnEnableToAttack.
        CheckEnableToAttack(false);
    }
}
