/*
 * Gives the player on-hit effects that fire by chance. Effectors sharing the same effectOnRate are
 * merged into one ChanceBasedEffectUser whose rate is the sum of theirs. Each time the player
 * deals damage, every group rolls once, and on success its effect is sent to the target's
 * EffectSetter. Spawning clears all groups.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ChanceBasedEffectSetter : MonoBehaviour
{
    public Player player;
    public EffectSetter setter;
    public List<ChanceBasedEffectUser> activeEffects;
    public EffectUserPooler effectUserPooler;

    private float rand;
    private EffectUser effectUser;

    void Awake()
    {
        effectUserPooler = new EffectUserPooler();

        setter.EOnChanceBasedEffect += new EffectSetter.DOnChanceBasedEffect(OnChanceBasedEffect);
        player.EOnDealedDamage += new Player.DOnDealedDamage(OnAttack);
        player.EOnSpawn += new IOUtils.Spawnable.DOnSpawn(OnPlayerSpawn);
    }

    public void OnChanceBasedEffect(EffectRunner effectRunner, ChanceBasedEffector source, bool apply)
    {
        if (apply)
        {
            for (int i = 0; i < activeEffects.Count; i++)
            {
                // A matching group absorbs the new effector and adds its rate.
                if (activeEffects[i].parentEffect.effectOnRate == source.effectOnRate)
                {
                    activeEffects[i].AddNewChild(source);
                    return;
                }
            }

            activeEffects.Add(new ChanceBasedEffectUser(source));
        }
        else
        {
            for(int i = 0; i < activeEffects.Count; i++)
            {
                if(activeEffects[i].parentEffect.effectOnRate == source.effectOnRate)
                {
                    // The group leaves the list once its last effector is removed.
                    if (activeEffects[i].RemoveChild(source))
                    {
                        activeEffects.RemoveAt(i);
                    }
                    
                    setter.OnRemoveEffect(effectRunner);
                }
            }
        }
    }

    public void OnAttack(IOUtils.Spawnable target, float damage)
    {

        for(int i = 0; i < activeEffects.Count; i++)
        {
            // One roll per group: rates 0.3 and 0.3 merged to 0.6 fire when the roll is below 0.6,
            // so summed rates of 1 or more fire on nearly every hit.
            rand = UnityEngine.Random.Range(0.0f, 1.0f);
            if (rand < activeEffects[i].rate)
            {
                // A pooled EffectUser carries the group's effect, with this player as its source.
                effectUser = effectUserPooler.GetEffectUser();
                effectUser.SetEffectUser(activeEffects[i].parentEffect.effectOnRate, null, player, null, null, null);
                target.effectSetter.NewEffectPack(effectUser);
            }
        }
    }

    public void OnPlayerSpawn(IOUtils.Spawnable spawnable)
    {
        activeEffects.Clear();
    }
}

[Serializable]
public class ChanceBasedEffectUser
{
    public ChanceBasedEffector parentEffect;
    public float rate;
    public List<ChanceBasedEffector> childs;

    public ChanceBasedEffectUser(ChanceBasedEffector chanceBasedEffector)
    {
        // The first effector is both the parent and the first child.
        parentEffect = chanceBasedEffector;
        childs = new List<ChanceBasedEffector>();
        childs.Add(chanceBasedEffector);
        rate = chanceBasedEffector.rate;
    }

    public void AddNewChild(ChanceBasedEffector newChild)
    {
        rate += newChild.rate;
        childs.Add(newChild);
    }

    /// <summary>
    /// Returns true when no children remain, which tells the caller to drop the group.
    /// </summary>
    public bool RemoveChild(ChanceBasedEffector child)
    {
        rate -= child.rate;
        childs.Remove(child);
        if (childs.Count == 0)
        {
            return true;
        }
        return false;
    }

}
