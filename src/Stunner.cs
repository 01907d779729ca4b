/*
 * Effect that stuns the target unless the target has stun immunity and the effect is not
 * unstoppable. A one-slot list records whether the stun was applied.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/Effect Utils/Effect Types/Stunner")]
public class Stunner : Effect
{   
    [Header("Stun")]
    public EffectPack effectPack;

    public override List<bool> ApplyEffect(EffectRunner effectRunner)
    {
        List<bool> effectedList = new List<bool>{
            false
        };

        if(!unstoppable)
        {
            if(effectRunner.setter.stunImmune > 0)
            {
                return effectedList;
            }
        }

        // The slot turns true only once the immunity check has passed.
        effectedList[0] = true;

        effectRunner.setter.Stun(effectRunner, this, true);

        return effectedList;
    }

    public override void RemoveAppliedEffects(EffectRunner effectRunner)
    {
        // Slot 0 of the runner's stored list shows whether ApplyEffect stunned. The stun is lifted
        // only in that case, so a blocked stun is not undone.
        if(effectRunner.effectedList[0])
        {
            effectRunner.setter.Stun(effectRunner, this, false);
        }
    }
}
