/*
 * Effect that tosses the target using the configured vector, ender, distance, time and force. It
 * skips the toss when the target is toss-immune and the effect is not unstoppable, or when the
 * target is already being tossed.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/Effect Utils/Effect Types/Tosser")]
public class Tosser : Effect
{
    [Header("Toss Settings")]
    public TossType tossingVector;
    public TossEnder ender;
    public float distance;
    public float time;
    public float force;

    public override List<bool> ApplyEffect(EffectRunner effectRunner)
    {
        if(!unstoppable)
        {
            if(effectRunner.setter.tossImmune > 0)
            {
                return null;
            }
        }
        // Targets already in a toss are skipped even by unstoppable effects, so tosses never
        // overlap.
        if(effectRunner.setter.onTossing)
        {
            return null;
        }
        
        effectRunner.setter.Toss(effectRunner, this);

        // Returns null: no flags are kept, and RemoveAppliedEffects does nothing.
        return null;
    }

    public override void RemoveAppliedEffects(EffectRunner effectRunner)
    {

    }
}
