/*
 * Tracks one effect that a setter applies to an effect user, and chains runners into a sequence
 * through events. SetSequence makes a runner start when its predecessor raises EOnEffectDone, and
 * destroy itself when its successor raises EOnEffectDestroy. Finishing therefore moves forward
 * along the chain, while destruction walks back from the last runner to the first. The head runner
 * calls JobDone on its effect user. SetEffectRunner resets all state for a pooled runner and must
 * come before SetSequence and Run.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class EffectRunner
{
    public delegate void DOnEffectDestroy(EffectRunner runner);

    /// <summary>
    /// Raised by DestroyEffect; the pooler and the preceding runner in a sequence listen to it.
    /// </summary>
    public event DOnEffectDestroy EOnEffectDestroy;

    public delegate void DOnEffectDone();

    public event DOnEffectDone EOnEffectDone;

    [HideInInspector]
    public EffectSetter setter;
    [HideInInspector]
    public Player effectorPlayer;
    [HideInInspector]
    public Effector effectSource;
    [ReadOnly]
    public EffectUser effectUser;
    public Effect parentEffect;
    public Effect effect;
    public EffectRunner previousEffect;
    public EffectRunner nextEffect;
    public bool effectDestroyed;
    public bool effected;
    public float timer;
    public int sequenceCount;
    [ReadOnly]
    public int destroyedSequenceCount;
    /// <summary>
    /// Makes RemoveAppliedEffect undo the effect at most once per SetEffectRunner call.
    /// </summary>
    bool removed;
    /// <summary>
    /// Set by OnObjeDie; afterwards ApplyEffect and RemoveAppliedEffect do nothing.
    /// </summary>
    public bool objeDied;
    [ReadOnly]
    public List<bool> effectedList;

    public void SetEffectRunner(Effect effect, EffectSetter setter, Player effectorPlayer, Effector effectSource, EffectUser effectUser, Effect parentEffect, int sequenceCount)
    {
        removed = false;
        effectDestroyed = false;
        objeDied = false;
        effected = false;
        timer = 0f;

        previousEffect = null;
        nextEffect = null;

        effectedList = new List<bool>();

        this.effect = effect;
        this.setter = setter;
        this.effectorPlayer = effectorPlayer;
        this.effectSource = effectSource;
        this.effectUser = effectUser;
        this.parentEffect = parentEffect;
        this.sequenceCount = sequenceCount;
        this.destroyedSequenceCount = 0;

        if (this.effect.removeEffectOnExitArea)
        {
            effectSource.EOnObjeExit += RemoveEffectsOnExitArea;
        }
    }

    public void OnSkillObjeDie()
    {
        RemoveAppliedEffect();
        OnEffectDone();
    }

    public void Run()
    {
        if (previousEffect != null)
        {
            // Unsubscribing here means a repeated EOnEffectDone from the predecessor cannot start
            // this runner twice.
            previousEffect.EOnEffectDone -= Run;
        }

        if (effect.removeEffectOnSkillObjeDie)
        {
            effectSource.EOnObjeDie += OnSkillObjeDie;
        }
        setter.Run(this);
    }

    public void OnObjeDie()
    {
        objeDied = true;
        if (previousEffect != null)
        {
            previousEffect.EOnEffectDone -= Run;
            // Both links are cut before DestroyEffect, so this destruction does not spread to the
            // neighbours, though the pooler is still notified.
            EOnEffectDestroy -= previousEffect.OnNextDestroy;
        }
        if (nextEffect != null)
        {
            nextEffect.EOnEffectDestroy -= OnNextDestroy;
            EOnEffectDone -= nextEffect.Run;
        }

        DestroyEffect();
    }

    public void SetSequence(EffectRunner previous, EffectRunner next)
    {
        previousEffect = previous;
        if (previousEffect != null)
        {
            previousEffect.EOnEffectDone += Run;
        }
        else if (parentEffect != null)
        {
            // A head runner of a child effect reports its destruction to the setter.
            EOnEffectDestroy += setter.OnChildEffectsDone;
        }
        nextEffect = next;
        if (nextEffect != null)
        {
            nextEffect.EOnEffectDestroy += OnNextDestroy;
        }
    }

    public void OnNextDestroy(EffectRunner nextRunner)
    {
        nextRunner.EOnEffectDestroy -= OnNextDestroy;
        DestroyEffect();
    }

    public void ApplyEffect()
    {
        if (objeDied)
        {
            return;
        }
        effected = true;
        effectedList = this.effect.ApplyEffect(this);
    }

    public void RemoveAppliedEffect()
    {
        if (objeDied)
        {
            return;
        }
        if (removed)
        {
            return;
        }
        removed = true;

        if (effectedList != null && effectedList.Count > 0)
        {
            this.effect.RemoveAppliedEffects(this);
        }
    }

    public void OnEffectDone()
    {
        // These effects end only through RemoveEffectsOnExitArea, not when their work completes.
        if (effect.removeEffectOnExitArea)
        {
            return;
        }

        // With a successor, finishing starts the next runner; the last runner destroys itself
        // instead, which walks back through OnNextDestroy to the head.
        if (nextEffect != null)
        {
            Done();
        }
        else
        {
            DestroyEffect();
        }
    }

    public void Done()
    {
        if (EOnEffectDone != null)
        {
            EOnEffectDone();
        }
    }

    public void DestroyEffect()
    {
        if (effect.removeEffectOnExitArea)
        {
            effectSource.EOnObjeExit -= RemoveEffectsOnExitArea;
        }
        if (effect.removeEffectOnSkillObjeDie)
        {
            effectSource.EOnObjeDie -= OnSkillObjeDie;
        }
        effectDestroyed = true;

        // Fired before the links are cleared so the previous runner can still react; the pooler's
        // handler returns this runner to its passive list here.
        if (EOnEffectDestroy != null)
        {
            EOnEffectDestroy(this);
        }

        // Only the head of a chain reports to the effect user.
        if (previousEffect == null && effectUser != null)
        {
            previousEffect = null;
            nextEffect = null;
            effectUser.JobDone();
        }

        previousEffect = null;
        nextEffect = null;
    }

    public void RemoveEffectsOnExitArea(GameObject source)
    {
        // Other objects leaving the source are ignored.
        if (setter.gameObject == source && effectSource != null)
        {
            RemoveAppliedEffect();

            if (previousEffect != null)
            {
                previousEffect.EOnEffectDone -= Run;
            }
            if (nextEffect != null)
            {
                nextEffect.EOnEffectDestroy -= OnNextDestroy;
            }

            DestroyEffect();
        }
    }
}
