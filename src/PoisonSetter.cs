/*
 * Keeps a list of the poisons active on a spawnable. When an effect applies a poison, it records
 * the runner with its poison and raises EOnPoison(true). It also hands a pooled EffectUser
 * carrying the poison damage to the effect setter. On removal it drops the first matching entry
 * and raises EOnPoison(false) once the list is empty; spawning clears the list.
 */
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
public class PoisonDealer
{
    public EffectRunner effectRunner;
    public Poisoner poison;


    public PoisonDealer(EffectRunner effectRunner, Poisoner poison)
    {
        this.effectRunner = effectRunner;
        this.poison = poison;
    }
}
public class PoisonSetter : MonoBehaviour
{
    public IOUtils.Spawnable spawnable;
    public EffectSetter effectSetter;
    
    public EffectUserPooler effectUserPooler;
    public List<PoisonDealer> poisons;

    public ParticleSystemTrigger particleSystemTrigger;

    /// <summary>
    /// Holds only the most recent pooled user; each apply overwrites it.
    /// </summary>
    private EffectUser effectUser;

    public delegate void DOnPoison(bool value);
    public event DOnPoison EOnPoison;
    private void Awake()
    {
        effectSetter.EOnPoison += OnPoison;
        effectSetter.EOnRemovePoisons += RemovePoison;
        spawnable.EOnSpawn += OnPlayerSpawn;
        effectUserPooler = new EffectUserPooler();

        if (particleSystemTrigger != null)
        {
            // The particle trigger receives each true or false that EOnPoison carries.
            EOnPoison+=particleSystemTrigger.TriggerParticleSystem;
        }
        
        poisons = new List<PoisonDealer>();
    }

    public void OnPoison(EffectRunner effectRunner, Poisoner poison, bool apply)
    {
        if (apply)
        {
            poisons.Add(new PoisonDealer(effectRunner, poison));
            if (EOnPoison!=null) EOnPoison(true);
            
            effectUser = effectUserPooler.GetEffectUser();
            effectUser.SetEffectUser(poison.poisonDamage,null,effectRunner.effectorPlayer,null,null,poison);
            effectSetter.NewEffectPack(effectUser);

        }
        else
        {
            // Only the first entry with this runner is removed before returning; if that empties
            // the list, listeners hear false.
            for (int a = 0; a < poisons.Count; a++)
            {
                if (poisons[a].effectRunner == effectRunner)
                {
                    poisons.RemoveAt(a);
                    if (poisons.Count<=0&&EOnPoison!=null)
                    {
                        EOnPoison(false);
                    }
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Matches by poison type. Removing an effect takes its entry out, so the list is walked from
    /// its end; removing one may take other poisons of the same effect with it, so the walk goes
    /// on below what is left.
    /// </summary>
    public void RemovePoison(EffectRunner effectRunner, PoisonType poisonType)
    {
        // Example: with 3 entries, a starts at 2. If removing that entry also drops entry 1, Count
        // becomes 1 and the next a is min(2,1)-1 = 0.
        for (int a = poisons.Count - 1; a >= 0; a = Mathf.Min(a, poisons.Count) - 1)
        {
            if (poisons[a].poison.poisonType == poisonType)
            {
                effectSetter.OnRemoveEffect(poisons[a].effectRunner);
            }
        }
    }
    
    public void OnPlayerSpawn(IOUtils.Spawnable source)
    {
        poisons.Clear();
        if (EOnPoison!=null) EOnPoison(false);
    }
    
}
