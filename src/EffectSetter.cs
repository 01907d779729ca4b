/*
 * Tracks the effect runners applied to one spawnable object and serves as its event hub.
 * NewEffectPack and NewEffect take runners from the pooler. The pack path links each sequence into
 * a previous/next chain and starts only its first runner. Run then drives a runner through a
 * fixed-update coroutine that applies the effect after its delay, ends it after its duration and
 * hands it to OnEffectDone. Most of the small methods take the calling runner and either raise an
 * event for other components or change a reference counter, such as an immunity or a prohibitor,
 * and report the result. OnSpawn resets every counter and the list, OnDie tells each runner the
 * object died, and the removal methods and OnEffectRunnerDestroy keep the list in step as runners
 * end.
 */
using IOUtils;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EffectSetter : MonoBehaviour
{
    /// <summary>
    /// Required: Awake subscribes to its spawn and die events without a null check, and its teamNo
    /// decides whether an incoming pack may be dodged.
    /// </summary>
    public Spawnable spawnable;
    /// <summary>
    /// Optional; when set, its toss-end event clears onTossing through TossEnd.
    /// </summary>
    public TossingSetter tossingSetter;
    /// <summary>
    /// Optional; when null, NewEffectPack never rolls for a dodge. Its dodgeChance is compared with
    /// the roll in Dodged.
    /// </summary>
    public DodgeSetter dodgeSetter;
    /// <summary>
    /// Source of every runner created here; each runner it hands out is configured with
    /// SetEffectRunner before it is listed or started.
    /// </summary>
    public EffectRunnerPooler effectRunnerPooler;
    /// <summary>
    /// Runners currently tracked for this object. NewEffectPack and NewEffect add entries.
    /// OnEffectRunnerDestroy or a stacked Poison removes them, and spawn and death empty the list.
    /// The stacking checks in RunEffect, OnChildEffectsDone and the removal methods all scan it.
    /// </summary>
    [ReadOnly]
    public List<EffectRunner> runners;
    /// <summary>
    /// Scratch values used by the methods below. Each is written and read within a single call, so
    /// nothing should rely on them between calls.
    /// </summary>
    private float rand;
    private EffectRunner firstRunner, runner;
    private int firstIndex, effectCount;

    /// <summary>
    /// True from a Toss call until the tossing setter reports that the toss ended; OnSpawn does not
    /// reset it.
    /// </summary>
    public bool onTossing;

    // Player Event Values
    public int shading;
    /// <summary>
    /// Reference counters: each apply call adds one and each removal subtracts one, so overlapping
    /// sources keep a state on until the last one is removed. A value above zero means the state is
    /// in force, and OnSpawn sets them all back to zero.
    /// </summary>
    public int stunImmune, damageImmune, tossImmune, criticalImmune;
    /// <summary>
    /// One counter per poison type, kept in each entry's immuner field and matched by poisonType in
    /// PoisonImmune.
    /// </summary>
    public List<PoisonEtc> poisonImmunes;
    public int percentDamageImmune, trueDamageImmune;
    public int attackDownImmune, defenseDownImmune, speedDownImmune;
    public int attackProhibitionImmune, moveProhibitionImmune, healProhibitionImmune;

    /// <summary>
    /// Counters for prohibitions placed on this object, kept like the immunity counters. The
    /// prohibitor methods report each call's direction, not the summed state.
    /// </summary>
    public int attackProhibitor, moveProhibitor, healProhibitor;
    public int attackUpProhibitor, defenseUpProhibitor, speedUpProhibitor;

    // Game Object Timed Effect Remover
    public DOnRemoveMoveProhibitor EOnRemoveMoveProhibitior;

    /// <summary>
    /// Created in Awake; in this class it is only pruned, in OnEffectRunnerDestroy.
    /// </summary>
    public List<EffectRunner> activeRunners;

    /// <summary>
    /// Handlers are attached once, when the component wakes, and then serve every later spawn and
    /// death of the object.
    /// </summary>
    private void Awake() 
    {
        activeRunners = new List<EffectRunner>();

        if (tossingSetter != null)
        {
            tossingSetter.EOnTossedEnd += TossEnd;
        }
        spawnable.EOnSpawn += OnSpawn;
        spawnable.EOnDie += OnDie;
    }

    public delegate void DOnEffectListClear();
    /// <summary>
    /// Raised at the end of OnSpawn, after the list and every counter are cleared, so handlers see
    /// the reset state.
    /// </summary>
    public event DOnEffectListClear EOnEffectListClear;
    /// <summary>
    /// Resets the object for a fresh life. The runner list is emptied without calling into the
    /// runners, unlike OnDie, and every immunity, prohibitor and shading counter goes back to zero.
    /// </summary>
    public void OnSpawn(Spawnable spawnable)
    {
        runners.Clear(); // All effects
        moveProhibitor = 0; attackProhibitor = 0; healProhibitor = 0;
        attackUpProhibitor = 0; defenseUpProhibitor = 0; speedUpProhibitor = 0;

        damageImmune = 0; criticalImmune = 0; trueDamageImmune = 0; percentDamageImmune = 0;
        tossImmune = 0; attackDownImmune = 0; defenseDownImmune = 0; speedDownImmune = 0;
        healProhibitionImmune = 0; attackProhibitionImmune = 0; moveProhibitionImmune = 0; stunImmune = 0;
        shading = 0;

        for(int i=0; i<poisonImmunes.Count; i++)
        {
            // Entries stay in the list and only their counters are zeroed. Writing through the
            // indexer compiles only because PoisonEtc is a reference type, so the change lands on
            // the stored entry.
            poisonImmunes[i].immuner = 0;
        }

        if(EOnEffectListClear != null)
        {
            EOnEffectListClear();
        }
    }

    /// <summary>
    /// Each runner is told the object died before the list is cleared, so it can stop and return
    /// itself. A runner's OnEffectRunnerDestroy callback takes it, and may take its parent, out of
    /// the list, so the list is walked from its end and the walk goes on below what is left.
    /// </summary>
    public void OnDie(GameObject source) // Release active runners
    {
        // Example: with five runners, i starts at 4. If that runner's death removes itself and its
        // parent at index 1, three remain, and the next i is Min(4, 3) - 1 = 2, so the walk stays
        // inside the smaller list.
        for (int i = runners.Count - 1; i >= 0; i = Mathf.Min(i, runners.Count) - 1)
        {
            runners[i].OnObjeDie();
        }
        // Empties whatever the callbacks left in the list once every runner has been told.
        runners.Clear();
    }

    public delegate void DOnPlayerDodged();
    /// <summary>
    /// Raised from NewEffectPack without a null check, so a handler is expected to be attached
    /// before any dodge can happen.
    /// </summary>
    public event DOnPlayerDodged EOnPlayerDodged;
    /// <summary>
    /// Random.Range over floats includes both ends, so the roll lies in [0, 1] and is also stored
    /// in rand. Example: with dodgeChance 0.25, a roll of 0.2 dodges and 0.3 does not; a chance of
    /// 1 or more dodges every time.
    /// </summary>
    private bool Dodged()
    {
        rand = Random.Range(0f, 1f);
        if (rand <= dodgeSetter.dodgeChance) { return true; } // Dodged
        return false;
    }

    /// <summary>
    /// Entry point for a whole effect pack. Each sequence becomes a chain of pooled runners, and
    /// only the first runner of each sequence is started here, so the sequences are not chained to
    /// one another.
    /// </summary>
    public void NewEffectPack(EffectUser effectUser) // ! EffectUser Script triggers it.
    {
        // activeSelf reads only this object's own flag. An inactive object ignores the pack
        // without telling the effectUser.
        if(!gameObject.activeSelf) { return; }

        // The conditions are checked left to right, so the dodge roll happens only for a stoppable
        // pack from a player on another team, and only when a dodge setter exists. Packs with no
        // effectorPlayer and packs from teammates are never dodged.
        if (!effectUser.effectPack.unstoppable && effectUser.effectorPlayer != null 
            && effectUser.effectorPlayer.teamNo != spawnable.teamNo && dodgeSetter != null && Dodged())
        {
            // A dodged pack creates no runners; the user is told at once that its job is done.
            effectUser.JobDoneDirectly();
            EOnPlayerDodged();
            return;
        }

        for (int j = 0; j < effectUser.effectPack.sequences.Count; j++)
        {
            // A sequence's runners are appended one after another, and the linking loop below
            // addresses them as firstIndex + i, so it relies on them being contiguous.
            effectCount = effectUser.effectPack.sequences[j].effects.Count;
            for(int i=0; i<effectCount; i++)
            {
                runner = effectRunnerPooler.GetEffectRunner();
                // The last argument is the pack's sequence count, given to every runner of the
                // pack; OnChildEffectsDone compares a parent runner's sequenceCount with its
                // destroyedSequenceCount.
                runner.SetEffectRunner(effectUser.effectPack.sequences[j].effects[i], this, effectUser.effectorPlayer, effectUser.effectSource, effectUser, 
                    effectUser.parentEffect, effectUser.effectPack.sequences.Count);
                // Each runner is subscribed as it comes from the pool, and OnEffectRunnerDestroy
                // removes the subscription when the runner ends.
                runner.EOnEffectDestroy += OnEffectRunnerDestroy;
                runners.Add(runner);
                if (i == 0)
                {
                    // Set only on a sequence's first effect, so the linking loop and the Run call
                    // below use this sequence's start.
                    firstIndex = runners.Count - 1;
                    firstRunner = runners[firstIndex];

                }
            }
            // Example: a three-effect sequence appended at indices 4, 5 and 6 gets (null, 5), (4,
            // 6) and (5, null) as previous and next; a one-effect sequence gets (null, null).
            for (int i = 0; i < effectCount; i++)
            {
                // With a single effect, index 0 is also the last index, so the second branch must
                // catch it; otherwise the final else would read runners[firstIndex - 1].
                if (i == 0 && effectCount > 1)
                {
                    runners[firstIndex].SetSequence(null, runners[firstIndex + 1]);
                }
                else if (i == 0 && effectCount == 1)
                {
                    runners[firstIndex].SetSequence(null, null);
                }
                else if (i == effectCount - 1 && effectCount > 1)
                {
                    runners[firstIndex + i].SetSequence(runners[firstIndex + i - 1], null);
                }
                else
                {
                    runners[firstIndex + i].SetSequence(runners[firstIndex + i - 1], runners[firstIndex + i + 1]);
                }
            }
            // firstRunner comes from the last i == 0 pass, so an empty sequence starts nothing.
            if (effectCount > 0)
            {
                // Started once per non-empty sequence, after all its links are set, so the first
                // runner already has its next runner when it begins.
                firstRunner.Run(); //First event calling
            }
        }
    }

    /// <summary>
    /// A standalone runner with no EffectUser, no parent and a sequence count of 0. Unlike
    /// NewEffectPack, it skips the dodge roll; it leaves runners when it ends, as theirs do.
    /// </summary>
    public void NewEffect(Effect effect, Player effectorPlayer, Effector effectSource) // Single effect runner
    {
        // An inactive object drops the effect without creating a runner.
        if (!gameObject.activeSelf) { return; }

        // Unlike the pack path, SetSequence is not called, so this runner gets no previous or next
        // runner here; it also overwrites the shared runner field.
        runner = effectRunnerPooler.GetEffectRunner();
        runner.SetEffectRunner(effect, this, effectorPlayer, effectSource, null, null, 0);
        runner.EOnEffectDestroy += OnEffectRunnerDestroy;
        runners.Add(runner);
        runner.Run();
    }

    /// <summary>
    /// Runners raise EOnEffectDestroy when they end, and this handler drops them from both lists.
    /// List.Remove does nothing for a runner that is not present, so a runner already removed
    /// elsewhere is simply skipped. Unsubscribing keeps any later destroy event from the same
    /// runner object from reaching this setter.
    /// </summary>
    public void OnEffectRunnerDestroy(EffectRunner runner) // ! runner sends this call back
    {
        runners.Remove(runner);
        activeRunners.Remove(runner);
        runner.EOnEffectDestroy -= OnEffectRunnerDestroy;
    }
    /// <summary>
    /// Counts a finished child sequence on the first runner whose effect is this runner's
    /// parentEffect, from the same effectorPlayer, so each child counts for one parent only.
    /// Once every sequence has reported, the parent's applied effect is removed and the parent
    /// completes.
    /// </summary>
    public void OnChildEffectsDone(EffectRunner runner) // ! runner sends this call back, Remove only PRENTS runners
    {
        // Detaching first means each child runner can add to a parent's count at most once through
        // this handler.
        runner.EOnEffectDestroy -= OnChildEffectsDone;
        for(int i=0; i<runners.Count; i++)
        {
            // Matching uses the effect and the effectorPlayer, not a runner reference. If two such
            // parent runners exist, the one earlier in the list takes the count.
            if(runners[i].effect == runner.parentEffect && runners[i].effectorPlayer == runner.effectorPlayer)
            {
                runners[i].destroyedSequenceCount++;
                // Example: a parent runner with sequenceCount 2 reaches 1 when its first child
                // sequence reports and 2 when the second does. Its applied effect is then removed
                // and it completes. Because the test is ==, a further report past that count
                // triggers nothing.
                if(runners[i].destroyedSequenceCount == runners[i].sequenceCount) 
                {
                    runners[i].RemoveAppliedEffect();
                    runners[i].OnEffectDone();
                }
                break;
            }
        }
    }

    /// <summary>
    /// Ends a single runner or, when its effect is marked as a parent effect, every listed runner
    /// that has this effect as its parent.
    /// </summary>
    public void OnRemoveEffect(EffectRunner removeEffect) // ! RemoveEffect or EffectRemover script calls this event
    {
        if (removeEffect.effect.parentEffect) // Need to look for childs
        {
            // Walked from the end with the same Min step as OnDie, because DestroyEffect shrinks
            // the list during the walk.
            for (int i = runners.Count - 1; i >= 0; i = Mathf.Min(i, runners.Count) - 1)
            {
                // Only the last runner of each child sequence, the one with no nextEffect, is
                // picked. DestroyEffect also takes the earlier runners of that sequence out, so
                // one call covers each sequence. Matches come from any effector player, and the
                // parent runner itself is not touched here.
                if (runners[i].parentEffect == removeEffect.effect && runners[i].nextEffect == null)
                {
                    runners[i].RemoveAppliedEffect();
                    runners[i].DestroyEffect();
                }
            }
        }
        else
        {
            // The applied effect is removed before the runner is destroyed, the same order used by
            // every removal path in this class.
            removeEffect.RemoveAppliedEffect();
            removeEffect.DestroyEffect();
        }
    }
    /// <summary>
    /// Removes every running instance of every effect listed in the pack, from any source.
    /// DestroyEffect takes the runner, and the ones before it in its sequence, out of runners, so
    /// the list is walked from its end and the walk goes on below what is left.
    /// </summary>
    public void OnRemoveEffect(EffectPack removeEffect) // ! RemoveEffect or EffectRemover script calls this event
    {
        // Each listed effect rescans the whole runner list, so the cost grows with the number of
        // pack effects times the number of runners.
        for(int i=0; i<removeEffect.sequences.Count; i++)
        {
            for(int j=0; j<removeEffect.sequences[i].effects.Count; j++)
            {
                // Example: with six runners, k starts at 5. If that runner matches and
                // DestroyEffect also removes the two runners before it, three remain, and the next
                // k is Min(5, 3) - 1 = 2.
                for(int k=runners.Count-1; k>=0; k=Mathf.Min(k, runners.Count)-1)
                {
                    if(runners[k].effect == removeEffect.sequences[i].effects[j])
                    {
                        runners[k].RemoveAppliedEffect();
                        runners[k].DestroyEffect();
                    }
                }
            }
        }
    }

    public delegate void DOnDamageTaken(EffectRunner effectRunner, Damager damager, float damage);
    public event DOnDamageTaken EOnDamageTaken;
    /// <summary>
    /// This forwarder and most of those below raise their event without checking for a handler, so
    /// one must be attached before they are called. The Buff rate forwarders, Toss and the counter
    /// methods check first.
    /// </summary>
    public void DamageTaken(EffectRunner effectRunner, Damager damager, float value)
    {
        EOnDamageTaken(effectRunner, damager, value);
    }

    public delegate void DOnHealed(EffectRunner effectRunner, Healer source, bool value);
    public event DOnHealed EOnHealed;
    public void Healed(EffectRunner effectRunner, Healer source, bool value)
    {
        EOnHealed(effectRunner, source, value);
    }

    public delegate void DOnHealthRegen(EffectRunner effectRunner, Healer source, bool value);
    public event DOnHealthRegen EOnHealthRegen;
    public void HealthRegen(EffectRunner effectRunner, Healer source, bool value)
    {
        EOnHealthRegen(effectRunner, source, value);
    }

    public delegate void DOnTrueDamage(EffectRunner effectRunner, Healer source);
    public event DOnTrueDamage EOnTrueDamage;
    public void TrueDamage(EffectRunner effectRunner, Healer source)
    {
        EOnTrueDamage(effectRunner, source);
    }
    public delegate void DOnPercentDamage(EffectRunner effectRunner, Healer source);
    public event DOnPercentDamage EOnPercentDamage;
    public void PercentDamage(EffectRunner effectRunner, Healer source)
    {
        EOnPercentDamage(effectRunner, source);
    }

    public delegate void DOnPoison(EffectRunner effectRunner, Poisoner source, bool apply);
    public event DOnPoison EOnPoison;
    /// <summary>
    /// Stops one player's poison from stacking. When another listed runner already carries the same
    /// Poisoner effect from the same effectorPlayer, the new runner is dropped from runners and no
    /// event is raised. Removals, where apply is false, always pass through.
    /// </summary>
    public void Poison(EffectRunner effectRunner, Poisoner source, bool apply)
    {
        if (apply)
        {
            for (int i = 0; i < runners.Count; i++)
            {
                if (runners[i] == effectRunner) { continue; }
                // The match does not check effected, so an earlier runner still waiting on its
                // delay also blocks the new one. Example: player A poisons twice; the first call
                // raises EOnPoison, and the second finds the first runner and returns.
                if (runners[i].effect == source && runners[i].effectorPlayer == effectRunner.effectorPlayer)
                {
                    runners.Remove(effectRunner);
                    // Returning straight after Remove avoids going on through a list that has just
                    // changed.
                    return;
                }
            }
        }
        EOnPoison(effectRunner, source, apply);
    }

    public delegate void DOnDamageReflector(EffectRunner effectRunner, DamageReflector source, bool value);
    public event DOnDamageReflector EOnDamageReflector;
    public void DamageReflectorSituation(EffectRunner effectRunner, DamageReflector source, bool value)
    {
        EOnDamageReflector(effectRunner, source, value);
    }

    public delegate void DOnTossing(EffectRunner effectRunner, Tosser source);
    public event DOnTossing EOnTossing;
    public void Toss(EffectRunner effectRunner, Tosser source)
    {
        // The flag is set before the event is raised, so handlers already see onTossing as true.
        onTossing = true;
        if(EOnTossing != null)
        {
            EOnTossing(effectRunner, source);
        }
    }
    /// <summary>
    /// Hooked to the tossing setter's end event in Awake; without a tossing setter, nothing in this
    /// class clears the flag.
    /// </summary>
    public void TossEnd()
    {
        onTossing = false;
    }

    public delegate void DOnBaseRotationSpeedChanged(EffectRunner effectRunner, BaseStat source, float rotationSpeed, bool apply);
    public event DOnBaseRotationSpeedChanged EOnBaseRotationSpeedChanged;
    /// <summary>
    /// Only the rotation change carries an apply flag; the other base-stat forwarders below pass
    /// just the value.
    /// </summary>
    public void BaseRotationSpeedChanged(EffectRunner effectRunner, BaseStat source, float value, bool apply)
    {
        EOnBaseRotationSpeedChanged(effectRunner, source, value, apply);
    }
    public delegate void DOnBaseHealthChanged(EffectRunner effectRunner, BaseStat source, float health);
    public event DOnBaseHealthChanged EOnBaseHealthChanged;
    public void BaseHealthChanged(EffectRunner effectRunner, BaseStat source, float value)
    {
        EOnBaseHealthChanged(effectRunner, source, value);
    }

    public delegate void DOnBaseSpeedChanged(EffectRunner effectRunner, BaseStat source, float speed);
    public event DOnBaseSpeedChanged EOnBaseSpeedChanged;
    public void BaseSpeedChanged(EffectRunner effectRunner, BaseStat source, float value)
    {
        EOnBaseSpeedChanged(effectRunner, source, value);
    }
    public delegate void DOnBaseDamageChanged(EffectRunner effectRunner, BaseStat source, float damage);
    public event DOnBaseDamageChanged EOnBaseDamageChanged;
    public void BaseDamageChanged(EffectRunner effectRunner, BaseStat source, float value)
    {
        EOnBaseDamageChanged(effectRunner, source, value);
    }

    public delegate void DOnBaseDefenseChanged(EffectRunner effectRunner, BaseStat source, float defense);
    public event DOnBaseDefenseChanged EOnBaseDefenseChanged;
    public void BaseDefenseChanged(EffectRunner effectRunner, BaseStat source, float value)
    {
        EOnBaseDefenseChanged(effectRunner, source, value);
    }

    public delegate void DOnCriticalChanceChanged(EffectRunner effectRunner, BaseStat source, float value);
    public event DOnCriticalChanceChanged EOnCriticalChanceChanged;
    public void CriticalChanceChanged(EffectRunner effectRunner, BaseStat source, float value)
    {
        EOnCriticalChanceChanged(effectRunner, source, value);
    }
    public delegate void DOnCriticalDamageChanged(EffectRunner effectRunner, BaseStat source, float value);
    public event DOnCriticalDamageChanged EOnCriticalDamageChanged;
    public void CriticalDamageChanged(EffectRunner effectRunner, BaseStat source, float value)
    {
        EOnCriticalDamageChanged(effectRunner, source, value);
    }

    public delegate void DOnDodgeChanceChanged(EffectRunner effectRunner, BaseStat source, float value);
    public event DOnDodgeChanceChanged EOnDodgeChanceChanged;
    public void DodgeChanceChanged(EffectRunner effectRunner, BaseStat source, float value)
    {
        EOnDodgeChanceChanged(effectRunner, source, value);
    }

    public delegate void DOnHealthStealChanged(EffectRunner effectRunner, BaseStat source, float value);
    public event DOnHealthStealChanged EOnHealthStealChanged;
    public void HealthStealChanged(EffectRunner effectRunner, BaseStat source, float value)
    {
        EOnHealthStealChanged(effectRunner, source, value);
    }
    public delegate void DOnCooldownChanged(EffectRunner effectRunner, BaseStat source, float value);
    public event DOnCooldownChanged EOnCooldownChanged;
    public void CooldownChanged(EffectRunner effectRunner, BaseStat source, float value)
    {
        EOnCooldownChanged(effectRunner, source, value);
    }
    public delegate void DOnArmorPenetrationChanged(EffectRunner effectRunner, BaseStat source, float value);
    public event DOnArmorPenetrationChanged EOnArmorPenetrationChanged;
    public void ArmorPenetrationChanged(EffectRunner effectRunner, BaseStat source, float value)
    {
        EOnArmorPenetrationChanged(effectRunner, source, value);
    }
    public delegate void DOnArmorPenetrationRateChanged(EffectRunner effectRunner, BaseStat source, float value);
    public event DOnArmorPenetrationRateChanged EOnArmorPenetrationRateChanged;
    public void ArmorPenetrationRateChanged(EffectRunner effectRunner, BaseStat source, float value)
    {
        EOnArmorPenetrationRateChanged(effectRunner, source, value);
    }
    public delegate void DOnTrueDamageChanged(EffectRunner effectRunner, BaseStat source, float value);
    public event DOnTrueDamageChanged EOnTrueDamageChanged;
    public void TrueDamageChanged(EffectRunner effectRunner, BaseStat source, float value)
    {
        EOnTrueDamageChanged(effectRunner, source, value);
    }
    public delegate void DOnTakenCriticalDamageChanged(EffectRunner effectRunner, BaseStat source, float value);
    public event DOnTakenCriticalDamageChanged EOnTakenCriticalDamageChanged;
    public void TakenCriticalDamageChanged(EffectRunner effectRunner, BaseStat source, float value)
    {
        EOnTakenCriticalDamageChanged(effectRunner, source, value);
    }

    public delegate void DOnDamageRateChanged(EffectRunner effectRunner, Buff source, float damageRate, bool apply);
    public event DOnDamageRateChanged EOnDamageRateChanged;
    /// <summary>
    /// AttackRateChanged raises EOnDamageRateChanged, so attack-rate subscribers listen on that
    /// event. When no handler is attached, the call does nothing.
    /// </summary>
    public void AttackRateChanged(EffectRunner effectRunner, Buff source, float value, bool apply)
    {
        if (EOnDamageRateChanged != null)
        {
            EOnDamageRateChanged(effectRunner, source, value, apply);
        }
    }
    public delegate void DOnDefenseRateChanged(EffectRunner effectRunner, Buff source, float defenseRate, bool apply);
    public event DOnDefenseRateChanged EOnDefenseRateChanged;
    public void DefenseRateChanged(EffectRunner effectRunner, Buff source, float value, bool apply)
    {
        if (EOnDefenseRateChanged != null)
        {
            EOnDefenseRateChanged(effectRunner, source, value, apply);
        }
    }
    public delegate void DOnSpeedRateChanged(EffectRunner effectRunner, Buff source, float speedRate, bool apply);
    public event DOnSpeedRateChanged EOnSpeedRateChanged;
    public void SpeedRateChanged(EffectRunner effectRunner, Buff source, float value, bool apply)
    {
        if (EOnSpeedRateChanged != null)
        {
            EOnSpeedRateChanged(effectRunner, source, value, apply);
        }
    }
    public delegate void DOnHealRateChanged(EffectRunner effectRunner, Buff source, float value, bool apply);
    public event DOnHealRateChanged EOnHealRateChanged;
    public void HealRateChanged(EffectRunner effectRunner, Buff source, float value, bool apply)
    {
        if (EOnHealRateChanged != null)
        {
            EOnHealRateChanged(effectRunner, source, value, apply);
        }
    }
    public delegate void DOnGivenDamageRate(EffectRunner effectRunner, Buff source, float value, bool apply);
    public event DOnGivenDamageRate EOnGivenDamageRate;
    public void GivenDamageRate(EffectRunner effectRunner, Buff source, float value, bool apply)
    {
        if (EOnGivenDamageRate != null)
        {
            EOnGivenDamageRate(effectRunner, source, value, apply);
        }
    }
    public delegate void DOnTakenDamageRate(EffectRunner effectRunner, Buff source, float value, bool apply);
    public event DOnTakenDamageRate EOnTakenDamageRate;
    public void TakenDamageRate(EffectRunner effectRunner, Buff source, float value, bool apply)
    {
        if (EOnTakenDamageRate != null)
        {
            EOnTakenDamageRate(effectRunner, source, value, apply);
        }
    }

    public delegate void DOnRemoveAttackUp(EffectRunner effectRunner); // Remove
    public event DOnRemoveAttackUp EOnRemoveAttackUp;
    /// <summary>
    /// The removal forwarders pass only the requesting runner and remove nothing themselves.
    /// </summary>
    public void RemoveAttackUp(EffectRunner effectRunner)
    {
        EOnRemoveAttackUp(effectRunner);
    }

    public delegate void DOnRemoveAttackDown(EffectRunner effectRunner); // Remove
    public event DOnRemoveAttackDown EOnRemoveAttackDown;
    public void RemoveAttackDown(EffectRunner effectRunner)
    {
        EOnRemoveAttackDown(effectRunner);
    }

    public delegate void DOnRemoveDefenseUp(EffectRunner effectRunner); // Remove
    public event DOnRemoveDefenseUp EOnRemoveDefenseUp;
    public void RemoveDefenseUp(EffectRunner effectRunner)
    {
        EOnRemoveDefenseUp(effectRunner);
    }

    public delegate void DOnRemoveDefenseDown(EffectRunner effectRunner); // Remove
    public event DOnRemoveDefenseDown EOnRemoveDefenseDown;
    public void RemoveDefenseDown(EffectRunner effectRunner)
    {
        EOnRemoveDefenseDown(effectRunner);
    }

    public delegate void DOnRemoveSpeedUp(EffectRunner effectRunner); // Remove
    public event DOnRemoveSpeedUp EOnRemoveSpeedUp;
    public void RemoveSpeedUp(EffectRunner effectRunner)
    {
        EOnRemoveSpeedUp(effectRunner);
    }

    public delegate void DOnRemoveSpeedDown(EffectRunner effectRunner); // Remove
    public event DOnRemoveSpeedDown EOnRemoveSpeedDown;
    public void RemoveSpeedDown(EffectRunner effectRunner)
    {
        EOnRemoveSpeedDown(effectRunner);
    }

    public delegate void DOnRemoveHealDown(EffectRunner effectRunner);
    public event DOnRemoveHealDown EOnRemoveHealDown;
    public void RemoveHealDown(EffectRunner effectRunner)
    {
        EOnRemoveHealDown(effectRunner);
    }


    public delegate void DOnRemoveHealUp(EffectRunner effectRunner);
    public event DOnRemoveHealUp EOnRemoveHealUp;
    public void RemoveHealUp(EffectRunner effectRunner)
    {
        EOnRemoveHealUp(effectRunner);
    }

    public delegate void DOnRemoveHealProhibitor(EffectRunner effectRunner);
    public event DOnRemoveHealProhibitor EOnRemoveHealProhibitor;
    public void RemoveHealProhibitor(EffectRunner effectRunner)
    {
        EOnRemoveHealProhibitor(effectRunner);
    }

    public delegate void DOnRemoveSilence(EffectRunner effectRunner);
    public event DOnRemoveSilence EOnRemoveSilence;
    public void RemoveSilence(EffectRunner effectRunner)
    {
        EOnRemoveSilence(effectRunner);
    }

    public delegate void DOnRemoveMoveProhibitor(EffectRunner effectRunner); // Remove
    public void RemoveMoveProhibitor(EffectRunner effectRunner)
    {
        // Invokes the public delegate field declared near the top rather than an event. Handlers
        // can therefore be assigned to it from outside, and it must be set before this runs.
        EOnRemoveMoveProhibitior(effectRunner);
    }

    public delegate void DOnRemoveMoveAndAttackProhibitor(EffectRunner effectRunner);
    public event DOnRemoveMoveAndAttackProhibitor EOnRemoveMoveAndAttackProhibitor;
    public void RemoveStun(EffectRunner effectRunner)
    {
        // RemoveStun raises EOnRemoveMoveAndAttackProhibitor.
        EOnRemoveMoveAndAttackProhibitor(effectRunner);
    }

    public delegate void DOnRemovePoisons(EffectRunner effectRunner, PoisonType poisonType);
    public event DOnRemovePoisons EOnRemovePoisons;
    public void RemovePoisons(EffectRunner effectRunner, PoisonType poisonType)
    {
        // The poison type is passed on unchanged, so handlers choose which poisons to clear.
        EOnRemovePoisons(effectRunner, poisonType);
    }

    public delegate void DOnRemoveAllCooldowns(EffectRunner effectRunner); 
    public event DOnRemoveAllCooldowns EOnRemoveAllCooldowns;
    public void RemoveAllCooldowns(EffectRunner effectRunner)
    {
        EOnRemoveAllCooldowns(effectRunner);
    }

    ///////// Player Event Actions

    public delegate void DOnShade(EffectRunner effectRunner, bool value);
    public event DOnShade EOnShade;
    /// <summary>
    /// Reports the counter's state on every call, not only when it changes. Example: two shades
    /// applied give 1 and then 2, both reporting true; removing one gives 1, still true; removing
    /// the other gives 0 and reports false. Only == 0 sends false, so a count below zero reports
    /// nothing.
    /// </summary>
    public void Shade(EffectRunner effectRunner, bool value)
    {
        if (value) { shading++; }
        else { shading--; }

        if (shading > 0 && EOnShade != null) { EOnShade(effectRunner, true); }
        else if (shading == 0 && EOnShade != null) { EOnShade(effectRunner, false); }
    }

    public delegate void DOnStunImmune(EffectRunner effectRunner, bool value);
    public event DOnStunImmune EOnStunImmune;
    /// <summary>
    /// Follows the same == 0 rule as Shade: once removals outnumber applies, the counter goes
    /// negative and no event fires.
    /// </summary>
    public void StunImmune(EffectRunner effectRunner, bool value)
    {
        if (value) { stunImmune++; }
        else { stunImmune--; }

        if (stunImmune > 0 && EOnStunImmune != null) { EOnStunImmune(effectRunner, true); }
        else if (stunImmune == 0 && EOnStunImmune != null) { EOnStunImmune(effectRunner, false); }
    }

    public delegate void DOnDamageImmune(EffectRunner effectRunner, bool situation);
    public event DOnDamageImmune EOnDamageImmune;
    /// <summary>
    /// Here &lt;= 0 reports false, so a counter pushed below zero still reads as not immune. The
    /// immunity methods that follow use the same rule.
    /// </summary>
    public void DamageImmune(EffectRunner effectRunner, bool value)
    {
        if (value) { damageImmune++; }
        else { damageImmune--; }

        if (damageImmune > 0 && EOnDamageImmune != null) { EOnDamageImmune(effectRunner, true); }
        else if (damageImmune <= 0 && EOnDamageImmune != null) { EOnDamageImmune(effectRunner, false); }
    }

    public delegate void DOnTossImmune(EffectRunner effectRunner, bool situation);
    public event DOnTossImmune EOnTossImmune;
    public void TossImmune(EffectRunner effectRunner, bool value)
    {
        if (value) { tossImmune++; }
        else { tossImmune--; }

        if (tossImmune > 0 && EOnTossImmune != null) { EOnTossImmune(effectRunner, true); }
        else if (tossImmune <= 0 && EOnTossImmune != null) { EOnTossImmune(effectRunner, false); }
    }

    public delegate void DOnCriticalImmune(EffectRunner effectRunner, bool value);
    public event DOnCriticalImmune EOnCriticalImmune;
    public void CriticalImmune(EffectRunner effectRunner, bool value)
    {
        if (value) { criticalImmune++; }
        else { criticalImmune--; }

        if (criticalImmune > 0 && EOnCriticalImmune != null) { EOnCriticalImmune(effectRunner, true); }
        else if (criticalImmune <= 0 && EOnCriticalImmune != null) { EOnCriticalImmune(effectRunner, false); }
    }

    public delegate void DOnPoisonImmune(EffectRunner effectRunner, PoisonType poisonType, bool value);
    public event DOnPoisonImmune EOnPoisonImmune;
    /// <summary>
    /// Every entry whose poisonType matches is updated and reported, so duplicates in poisonImmunes
    /// each count. A type with no entry changes nothing and raises nothing.
    /// </summary>
    public void PoisonImmune(EffectRunner effectRunner, PoisonType poisonType, bool value)
    {
        for(int i=0; i<poisonImmunes.Count; i++)
        {
            if(poisonImmunes[i].poisonType == poisonType)
            {
                if (value) { poisonImmunes[i].immuner++; }
                else { poisonImmunes[i].immuner--; }

                if (poisonImmunes[i].immuner > 0 && EOnPoisonImmune != null) { EOnPoisonImmune(effectRunner, poisonType, true); }
                else if (poisonImmunes[i].immuner <= 0 && EOnPoisonImmune != null) { EOnPoisonImmune(effectRunner, poisonType, false); }
            }
        }
    }

    public delegate void DOnPercentDamageImmune(EffectRunner effectRunner, bool value);
    public event DOnPercentDamageImmune EOnPercentDamageImmune;
    public void PercentDamageImmune(EffectRunner effectRunner, bool value)
    {
        if (value) { percentDamageImmune++; }
        else { percentDamageImmune--; }

        if (percentDamageImmune > 0 && EOnPercentDamageImmune != null) { EOnPercentDamageImmune(effectRunner, true); }
        else if (percentDamageImmune <= 0 && EOnPercentDamageImmune != null) { EOnPercentDamageImmune(effectRunner, false); }
    }

    public delegate void DOnTrueDamageImmune(EffectRunner effectRunner, bool value);
    public event DOnTrueDamageImmune EOnTrueDamageImmune;
    public void TrueDamageImmune(EffectRunner effectRunner, bool value)
    {
        if (value) { trueDamageImmune++; }
        else { trueDamageImmune--; }

        if (trueDamageImmune > 0 && EOnTrueDamageImmune != null) { EOnTrueDamageImmune(effectRunner, true); }
        else if (trueDamageImmune <= 0 && EOnTrueDamageImmune != null) { EOnTrueDamageImmune(effectRunner,  false); }
    }

    public delegate void DOnAttackDownImmune(EffectRunner effectRunner, bool situation);
    public event DOnAttackDownImmune EOnAttackDownImmune;
    /// <summary>
    /// Sends attackDownImmune &gt; 0 directly, which gives the same result as the paired checks in
    /// the neighbouring methods.
    /// </summary>
    public void AttackDownImmune(EffectRunner effectRunner, bool value)
    {
        if (value) { attackDownImmune++; }
        else { attackDownImmune--; }

        if (EOnAttackDownImmune != null)
        {
            EOnAttackDownImmune(effectRunner, attackDownImmune > 0);
        }
    }

    public delegate void DOnDefenseDown(EffectRunner effectRunner, bool value);
    public event DOnDefenseDown EOnDefenseDown;
    public void DefenseDownImmune(EffectRunner effectRunner, bool value)
    {
        if (value) { defenseDownImmune++; }
        else { defenseDownImmune--; }

        if (defenseDownImmune > 0 && EOnDefenseDown != null) { EOnDefenseDown(effectRunner, true); }
        else if (defenseDownImmune <= 0 && EOnDefenseDown != null) { EOnDefenseDown(effectRunner, false); }
    }

    public delegate void DOnSpeedDown(EffectRunner effectRunner, bool value);
    public event DOnSpeedDown EOnSpeedDown;
    public void SpeedDownImmune(EffectRunner effectRunner, bool value)
    {
        if (value) { speedDownImmune++; }
        else { speedDownImmune--; }

        if (speedDownImmune > 0 && EOnSpeedDown != null) { EOnSpeedDown(effectRunner, true); }
        else if (speedDownImmune <= 0 && EOnSpeedDown != null) { EOnSpeedDown(effectRunner, false); }
    }

    public delegate void DOnAttackProhibitionImmune(EffectRunner effectRunner, bool situation);
    public event DOnAttackProhibitionImmune EOnAttackProhibitionImmune;
    public void AttackProhibitionImmune(EffectRunner effectRunner, bool value)
    {
        if (value) { attackProhibitionImmune++; }
        else { attackProhibitionImmune--; }

        if (attackProhibitionImmune > 0 && EOnAttackProhibitionImmune != null) { EOnAttackProhibitionImmune(effectRunner, true); }
        else if (attackProhibitionImmune <= 0 && EOnAttackProhibitionImmune != null) { EOnAttackProhibitionImmune(effectRunner, false); }
    }

    public delegate void DOnMoveProhibitionImmune(EffectRunner effectRunner, bool situation);
    public event DOnMoveProhibitionImmune EOnMoveProhibitionImmune;
    public void MoveProhibitionImmune(EffectRunner effectRunner, bool value)
    {
        if (value) { moveProhibitionImmune++; }
        else { moveProhibitionImmune--; }

        if (moveProhibitionImmune > 0 && EOnMoveProhibitionImmune != null) { EOnMoveProhibitionImmune(effectRunner, true); }
        else if (moveProhibitionImmune <= 0 && EOnMoveProhibitionImmune != null) { EOnMoveProhibitionImmune(effectRunner, false); }
    }

    public delegate void DOnHealProhibitionImmune(EffectRunner effectRunner, bool value);
    public event DOnHealProhibitionImmune EOnHealProhibitionImmune;
    public void HealProhibitionImmune(EffectRunner effectRunner, bool value)
    {
        if (value) { healProhibitionImmune++; }
        else { healProhibitionImmune--; }

        if (healProhibitionImmune > 0 && EOnHealProhibitionImmune != null) { EOnHealProhibitionImmune(effectRunner, true); }
        else if (healProhibitionImmune <= 0 && EOnHealProhibitionImmune != null) { EOnHealProhibitionImmune(effectRunner, false); }
    }

    public delegate void DOnStun(EffectRunner effectRunner, Stunner source, bool apply);
    public event DOnStun EOnStun;
    /// <summary>
    /// Stun keeps no counter; both apply and removal are only forwarded.
    /// </summary>
    public void Stun(EffectRunner effectRunner, Stunner source, bool apply)
    {
        EOnStun(effectRunner, source, apply);
    }

    public delegate void DOnAttackProhibitor(EffectRunner effectRunner, Prohibitor source, bool situation);
    public event DOnAttackProhibitor EOnAttackProhibitor;
    /// <summary>
    /// Adds or removes one prohibition and reports this call's direction, not the summed state.
    /// Example: two attack prohibitions give a count of 2; removing one reports false while
    /// attackProhibitor is still 1, so handlers need the counter to know whether any prohibition
    /// remains.
    /// </summary>
    public void AttackProhibitor(EffectRunner effectRunner, Prohibitor source, bool value)
    {
        if (value)
        {
            attackProhibitor++;
            if (EOnAttackProhibitor != null) { EOnAttackProhibitor(effectRunner, source, true); }
        }
        else
        {
            attackProhibitor--;
            if (EOnAttackProhibitor != null) { EOnAttackProhibitor(effectRunner, source, false); }
        }
    }

    public delegate void DOnMoveProhibitor(EffectRunner effectRunner, Prohibitor source, bool value);
    public event DOnMoveProhibitor EOnMoveProhibitor;
    /// <summary>
    /// Same pattern as AttackProhibitor: the count changes and the call's own value is reported.
    /// </summary>
    public void MoveProhibitor(EffectRunner effectRunner, Prohibitor source, bool value)
    {
        if (value)
        {
            moveProhibitor++;
            if (EOnMoveProhibitor != null) { EOnMoveProhibitor(effectRunner, source, true); }
        }
        else
        {
            moveProhibitor--;
            if (EOnMoveProhibitor != null) { EOnMoveProhibitor(effectRunner, source, false); }
        }
    }

    public delegate void DOnHealProhibitor(EffectRunner effectRunner, Prohibitor source, bool value);
    public event DOnHealProhibitor EOnHealProhibitor;
    public void HealProhibitor(EffectRunner effectRunner, Prohibitor source, bool value)
    {
        if (value)
        {
            healProhibitor++;
            if (EOnHealProhibitor != null) { EOnHealProhibitor(effectRunner, source, true); }
        }
        else
        {
            healProhibitor--;
            if (EOnHealProhibitor != null) { EOnHealProhibitor(effectRunner, source, false); }
        }
    }

    public delegate void DOnAttackUpProhibitor(EffectRunner effectRunner, Prohibitor source, bool value);
    public event DOnAttackUpProhibitor EOnAttackUpProhibitor;
    /// <summary>
    /// The three Up prohibitors follow the same pattern, and OnSpawn resets their counts with the
    /// others.
    /// </summary>
    public void AttackUpProhibitor(EffectRunner effectRunner, Prohibitor source, bool value)
    {
        if (value)
        {
            attackUpProhibitor++;
            if (EOnAttackUpProhibitor != null) { EOnAttackUpProhibitor(effectRunner, source, true); }
        }
        else
        {
            attackUpProhibitor--;
            if (EOnAttackUpProhibitor != null) { EOnAttackUpProhibitor(effectRunner, source, false); }
        }
    }

    public delegate void DOnDefenseUpProhibitor(EffectRunner effectRunner, Prohibitor source, bool value);
    public event DOnDefenseUpProhibitor EOnDefenseUpProhibitor;
    public void DefenseUpProhibitor(EffectRunner effectRunner, Prohibitor source, bool value)
    {
        if (value)
        {
            defenseUpProhibitor++;
            if (EOnDefenseUpProhibitor != null) { EOnDefenseUpProhibitor(effectRunner, source, true); }
        }
        else
        {
            defenseUpProhibitor--;
            if (EOnDefenseUpProhibitor != null) { EOnDefenseUpProhibitor(effectRunner, source, false); }
        }
    }

    public delegate void DOnSpeedUpProhibitor(EffectRunner effectRunner, Prohibitor source, bool value);
    public event DOnSpeedUpProhibitor EOnSpeedUpProhibitor;
    public void SpeedUpProhibitor(EffectRunner effectRunner, Prohibitor source, bool value)
    {
        if (value)
        {
            speedUpProhibitor++;
            if (EOnSpeedUpProhibitor != null) { EOnSpeedUpProhibitor(effectRunner, source, true); }
        }
        else
        {
            speedUpProhibitor--;
            if (EOnSpeedUpProhibitor != null) { EOnSpeedUpProhibitor(effectRunner, source, false); }
        }
    }


    public delegate void DOnChanceBasedEffect(EffectRunner effectRunner, ChanceBasedEffector source, bool apply);
    public event DOnChanceBasedEffect EOnChanceBasedEffect;
    /// <summary>
    /// These effector-based forwarders pass the runner, its source and the apply flag straight
    /// through, with no counter.
    /// </summary>
    public void OnChanceBasedEffect(EffectRunner effectRunner, ChanceBasedEffector source, bool apply)
    {
        EOnChanceBasedEffect(effectRunner, source, apply);
    }

    public delegate void DOnEventBasedEffect(EffectRunner effectRunner, EventBasedEffector source, bool apply);
    public event DOnEventBasedEffect EOnEventBasedEffect;
    public void EventBasedEffect(EffectRunner effectRunner, EventBasedEffector source, bool apply)
    {
        EOnEventBasedEffect(effectRunner, source, apply);
    }

    public delegate void DOnTypeBasedEffect(EffectRunner effectRunner, TypeBasedEffector source, bool apply);
    public event DOnTypeBasedEffect EOnTypeBasedEffect;
    public void TypeBasedEffect(EffectRunner effectRunner, TypeBasedEffector source, bool apply)
    {
        EOnTypeBasedEffect(effectRunner, source, apply);
    }

    public delegate void DOnHealthBasedEffector(EffectRunner effectRunner, HealthBasedEffector source, bool apply);
    public event DOnHealthBasedEffector EOnHealthBasedEffector;
    public void HealthBasedEffector(EffectRunner effectRunner, HealthBasedEffector source, bool apply)
    {
        EOnHealthBasedEffector(effectRunner, source, apply);
    }

    // Runs effect 
    public void Run(EffectRunner effectRunner)
    {
        // The coroutine belongs to this component, so deactivating its GameObject stops it, and
        // the end step at the bottom of RunEffect is never reached.
        StartCoroutine(RunEffect(effectRunner));
    }
    /// <summary>
    /// Drives one runner's timeline on fixed updates. The timer counts from the start of the run
    /// and is never reset, so effectAfterTime is the delay before applying, and effectTime is
    /// measured from that same start, not from the apply.
    /// </summary>
    public IEnumerator RunEffect(EffectRunner effectRunner)
    {
        float timer = 0;
        while (true)
        {
            // Because the wait comes first, even a zero delay applies on the first fixed update
            // after the start, not during Run.
            yield return new WaitForFixedUpdate();
            timer += Time.fixedDeltaTime;
            // Example: with fixedDeltaTime 0.02, effectAfterTime 1 and effectTime 3, the effect
            // applies after about 50 steps and ends after about 150, so it is in force for about 2
            // seconds. The else means applying and ending never happen in the same step.
            if (timer >= effectRunner.effect.effectAfterTime && !effectRunner.effected && !effectRunner.effectDestroyed) 
            {
                // The stacking check counts only the other runners with the same effect that have
                // been applied. So when two copies arrive together, the first one applies.
                if (effectRunner.effect.ifThereIsSameEffectDontApply)
                {
                    bool apply = true;
                    for (int i = 0; i < runners.Count; i++)
                    {
                        if(runners[i].effect == effectRunner.effect && runners[i] != effectRunner && runners[i].effected)
                        {
                            apply = false;
                            break;
                        }
                    }
                    if (apply)
                    {
                        effectRunner.ApplyEffect();
                    }
                    else
                    {
                        // A blocked runner leaves the loop without applying, and the end step
                        // below still passes it on when it has a next effect or is an ordinary
                        // timed effect.
                        break;
                    }
                }
                else if (effectRunner.effect.ifThereIsSameEffectBySameEffectorDontApply)
                {
                    // This rule is checked only when the first flag is off, so with both flags
                    // set, the rule that blocks copies from any source wins.
                    bool apply = true;
                    for (int i = 0; i < runners.Count; i++)
                    {
                        if (runners[i].effect == effectRunner.effect && runners[i].effectorPlayer == effectRunner.effectorPlayer
                            && runners[i] != effectRunner && runners[i].effected)
                        {
                            apply = false;
                            break;
                        }
                    }
                    if (apply)
                    {
                        effectRunner.ApplyEffect();
                    }
                    else
                    {
                        break;
                    }
                }
                else { effectRunner.ApplyEffect(); }

                // An instant effect stops right after applying, so effectTime and
                // removeEffetsAfterEffectTime play no part for it.
                if (effectRunner.effect.instantEffect) { break; }
            }
            else if (timer >= effectRunner.effect.effectTime && effectRunner.effected) 
            {
                // The destroyed check keeps this removal from running for a runner already
                // destroyed; the removal paths in this class remove the applied effect before
                // destroying.
                if (effectRunner.effect.removeEffetsAfterEffectTime && !effectRunner.effectDestroyed) { effectRunner.RemoveAppliedEffect(); }
                break; 
            }
        }

        // OnEffectDone runs when the runner has a next effect, or when it was not destroyed and
        // its effect is neither permanent nor a parent. A permanent effect gets no OnEffectDone
        // from here. A parent effect gets it from OnChildEffectsDone once all its child sequences
        // have reported.
        if (effectRunner.nextEffect != null || (!effectRunner.effectDestroyed && !effectRunner.effect.permanent && !effectRunner.effect.parentEffect))
        {
            effectRunner.OnEffectDone();
        }
    }
}
