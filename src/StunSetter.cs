using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tracks active stuns so the stun visual stays on until the last one ends.
/// </summary>
public class StunSetter : MonoBehaviour
{
    public Player player;
    public EffectSetter effectSetter;
    public EffectUserPooler effectUserPooler;
    public List<EffectRunner> stuns;
    public ParticleSystemTrigger particleSystemTrigger;

    private EffectUser effectUser;

    public delegate void DOnStun(bool value);

    public event DOnStun EOnStun;

    private void Awake()
    {
        stuns=new List<EffectRunner>();
        effectUserPooler = new EffectUserPooler();
        effectSetter.EOnStun += OnStun;
        effectSetter.EOnRemoveMoveAndAttackProhibitor += OnRemoveStun;
        player.EOnSpawn += OnPlayerSpawn;
        
        if (particleSystemTrigger!=null)
        {
            EOnStun+= particleSystemTrigger.TriggerParticleSystem;
        }
        
    }

    /// <summary>
    /// Each stun applies its own effect pack, attributed to the effector, through a pooled user.
    /// </summary>
    public void OnStun(EffectRunner effectRunner,Stunner source, bool apply)
    {
        if (apply)
        {
            stuns.Add(effectRunner);
            effectUser = effectUserPooler.GetEffectUser();
            effectUser.SetEffectUser(source.effectPack,null,effectRunner.effectorPlayer,null,null,source);
            effectSetter.NewEffectPack(effectUser);
            if (EOnStun!=null)
            {
                EOnStun(true);
            }
        }
        else
        {
            // EOnStun(false) fires only when no stuns remain.
            stuns.Remove(effectRunner);
            if (stuns.Count<=0)
            {
                if (EOnStun!=null)
                {
                    EOnStun(false);
                }
            }
        }
        
    }

    /// <summary>
    /// Permanent stuns survive a dispel. Removal calls back into OnStun and takes the entry out, so
    /// the list is walked from its end; removing one may take other stuns of the same effect with
    /// it, so the walk goes on below what is left.
    /// </summary>
    public void OnRemoveStun(EffectRunner effectRunner)
    {
        for (int a = stuns.Count - 1; a >= 0; a = Mathf.Min(a, stuns.Count) - 1)
        {
            if (!stuns[a].effect.permanent)
            {
                effectSetter.OnRemoveEffect(stuns[a]);
            }
        }
    }
    
    /// <summary>
    /// Clears the list and the visual without removing the effects.
    /// </summary>
    public void OnPlayerSpawn(IOUtils.Spawnable source)
    {
        stuns.Clear();
        if (EOnStun!=null)EOnStun(false);
    }
}
