/*
 * Registers itself with the setter's EventBasedEffect on apply and deregisters on removal. The
 * event type, target, extra value, reuse cooldown, use limit and effect pack are not read here;
 * they reach the setter only as fields of the instance passed.
 */
using System.Collections.Generic;
using UnityEngine;
using DamageNumbersPro;

[CreateAssetMenu(menuName = "IOUtils/Effect Utils/Effect Types/Event Based Effector")]
public class EventBasedEffector : Effect
{
    [Header("Event Based Effector")]
    public BasedEventType basedEventType;
    [Tooltip("For ambiguity of OnDamageTake")]
    public EffectTarget effectTarget;
    public float extraInformation;
    public float reuseCooldown;
    public int maxUseCount;
    public EffectPack effectOnEvent;

    /// <summary>
    /// One slot, always true, so the registration is undone when the effect is removed.
    /// </summary>
    public override List<bool> ApplyEffect(EffectRunner effectRunner)
    {
        effectRunner.setter.EventBasedEffect(effectRunner, this, true);

        return new List<bool> { true };
    }

    public override void RemoveAppliedEffects(EffectRunner effectRunner)
    {
        effectRunner.setter.EventBasedEffect(effectRunner, this, false);
    }


}
