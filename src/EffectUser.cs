/*
 * Tracks when one effect pack has finished. Each JobDone call counts one finished sequence, and
 * EOnJobDone fires with this instance once the count reaches the pack's sequence count. Instances
 * are either constructed once or recycled through SetEffectUser, which also resets the counter so
 * a reused object starts from zero.
 */
using UnityEngine;

public class EffectUser
{
    public delegate void DOnJobDone(EffectUser source);
    public event DOnJobDone EOnJobDone;
    public Player effectorPlayer;
    public Effector effectSource;

    public EffectPack effectPack;
    public EffectPack additionalEffects;
    public EffectPack increasingEffects;

    public Effect parentEffect;


    /// <summary>
    /// Number of sequences in effectPack, captured whenever a pack is assigned. For example, a pack
    /// with three sequences needs three JobDone calls.
    /// </summary>
    int necessaryCount;
    int sequenceCounter;

    public EffectUser(){}

    public EffectUser(EffectPack effectPack, Effector effector, Player effectorPlayer, EffectPack additionalEffects, EffectPack increasingEffects, Effect parentEffect)
    {
        this.effectPack = effectPack;
        necessaryCount = effectPack.sequences.Count;
        this.effectSource = effector;
        this.effectorPlayer = effectorPlayer;
        this.additionalEffects = additionalEffects;
        this.increasingEffects = increasingEffects;
        this.parentEffect = parentEffect;
    }

    /// <summary>
    /// Returns this, so a pooled instance can be configured and used in one expression.
    /// </summary>
    public EffectUser SetEffectUser(EffectPack effectPack, Effector effector, Player effectorPlayer, EffectPack additionalEffects, EffectPack increasingEffects, Effect parentEffect)
    {
        sequenceCounter = 0;
        this.effectPack = effectPack;
        necessaryCount = effectPack.sequences.Count;
        this.effectSource = effector;
        this.effectorPlayer = effectorPlayer;
        this.additionalEffects = additionalEffects;
        this.increasingEffects = increasingEffects;
        this.parentEffect = parentEffect;

        return this;
    }

    /// <summary>
    /// Fires only on the call that makes the counter exactly equal necessaryCount, so a fourth call
    /// for a three-sequence pack raises nothing. With zero sequences the counter passes the target
    /// on the first call and the event never fires from here.
    /// </summary>
    public void JobDone()
    {
        sequenceCounter++;

        if(sequenceCounter == necessaryCount)
        {
            if(EOnJobDone != null)
            {
                EOnJobDone(this);
            }
        }
    }

    /// <summary>
    /// Raises completion at once, whatever number of sequences have finished.
    /// </summary>
    public void JobDoneDirectly()
    {
        EOnJobDone(this);
    }
}
