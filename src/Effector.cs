/*
 * Abstract base for objects that apply EffectPacks to targets they touch. Each ColliderChecker's
 * enter and exit events go to CollidedWithTarget, which subclasses implement, and to
 * RemoveCollidedTarget. EffectToTarget wraps a pack in a pooled EffectUser naming this effector
 * and its player, hands it to the target's EffectSetter, and raises EOnHitEnemy. SetEffector
 * should run before any hit so that player and the extra packs are set.
 */
using System.Collections.Generic;
using IOUtils;
using UnityEngine;

public abstract class Effector : MonoBehaviour
{
    [ReadOnly] public Player player;
    public EffectUserPooler effectUserPooler;
    public List<ColliderChecker> colliderCheckers;
    public EffectorType effectorType;

    [Header("Effector Damage Limitation")]
    public EffectorDamageLimitation effectorDamageLimitationType;

    [Header("Limited Effector Damage")]
    public int damageLimitCount;

    [ReadOnly] public List<Spawnable> effectedTargets;

    [ReadOnly] public EffectPack additionalEffects;
    [ReadOnly] public EffectPack increasingEffects;

    public event DOnHitEnemy EOnHitEnemy;
    public event DOnObjeDie EOnObjeDie;
    public event DOnObjeExit EOnObjeExit;

    public delegate void DOnHitEnemy();
    public delegate void DOnObjeDie();
    public delegate void DOnObjeExit(GameObject player);

    private EffectUser effectUser;

    /// <summary>
    /// A subclass that declares its own Awake, OnEnable or OnDisable hides these, so the
    /// subscriptions here run only if the subclass calls them.
    /// </summary>
    protected void Awake()
    {
        effectUserPooler = new EffectUserPooler();
        
        for (int i = 0; i < colliderCheckers.Count; i++)
        {
            colliderCheckers[i].EOnTriggerEnter += CollidedWithTarget;
            colliderCheckers[i].EOnTriggerExit += RemoveCollidedTarget;
        }
    }

    protected void OnEnable()
    {
        // Cleared on every enable, so a reused effector starts with no recorded targets.
        effectedTargets.Clear();
    }

    protected void OnDisable()
    {
        // Unity also disables the object before destroying it, so listeners hear this in both
        // cases.
        EOnObjeDie?.Invoke();
    }

    public void SetEffector(Player player,EffectPack additionalEffects, EffectPack increasingEffects)
    {
        this.player = player;
        this.additionalEffects = additionalEffects;
        this.increasingEffects = increasingEffects;
    }

    public void EffectToTarget(Spawnable target,EffectPack effectPack)
    {
        effectUser = effectUserPooler.GetEffectUser();

        // The effector is passed as this, and the three trailing arguments are null.
        target.effectSetter.NewEffectPack(effectUser.SetEffectUser(effectPack, this, player, null, null, null));

        EOnHitEnemy?.Invoke();
    }

    public abstract void CollidedWithTarget(GameObject targetObje, string tag);

    /// <summary>
    /// Overrides should call the base method to keep EOnObjeExit firing.
    /// </summary>
    public virtual void RemoveCollidedTarget(GameObject targetObje, string tag)
    {
        EOnObjeExit?.Invoke(targetObje);
    }

}
