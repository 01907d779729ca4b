/*
 * Applies its effect pack on contact, with optional per-target deduplication, an optional
 * animation trigger and an optional cap on affected targets. CollidedWithTarget routes by tag and
 * team. Enemy players and enemy builds are recorded in the inherited effectedTargets list, while
 * allied players are affected without being recorded. When an enemy-player hit reaches the cap,
 * the object goes passive and can also hide its sprite and stop its particles. Leaving contact
 * changes nothing, since RemoveCollidedTarget is empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class OnCollideEffector : Effector
{
    [Header("Limit")]
    public BehaviourAfterExceedTheLimit behaviourAfterExceedTheLimit;
    public SpriteRenderer spriteRenderer;
    public List<ParticleSystem> particleSystems;

    [Header("On Collide Animation Changer")]
    public bool changeAnimationOnCollide;
    public string animationTrigger;
    public Animator animator;

    [Header("Collide Effector")]
    public EffectPack data;
    public bool dontEffectIfEffected;
    
    TargetBuild targetBuild;
    Player otherPlayer;
    /// <summary>
    /// Set once the limit is reached; it blocks every later hit until OnEnable clears it.
    /// </summary>
    bool objePasive;

    protected void OnEnable()
    {
        base.OnEnable();
        objePasive = false;
    }

    public override void CollidedWithTarget(GameObject targetObje, string tag)
    {
        if(objePasive)
        {
            return;
        }
        switch(tag)
        {
            case "Player":
                otherPlayer = targetObje.GetComponent<Player>();
                switch(effectorType)
                {
                    case EffectorType.ForEnemies:
                        if(otherPlayer.teamNo == player.teamNo)
                        {
                            return;
                        }
                        // With dontEffectIfEffected off, the same target can be hit again and is
                        // added to effectedTargets again, so repeat hits count toward the limit.
                        if(dontEffectIfEffected)
                        {
                            if(effectedTargets.Contains(otherPlayer))
                            {
                                return;
                            }
                        }

                        // The effect lands before the target is recorded and before the limit is
                        // checked, so the hit that reaches the limit still applies.
                        EffectToTarget(otherPlayer, data);
                        effectedTargets.Add(otherPlayer);

                        if(changeAnimationOnCollide)
                        {
                            animator.SetTrigger(animationTrigger);
                        }

                        // Example: with Limited and damageLimitCount 3, the third recorded hit
                        // makes Count 3 and sets objePasive; a fourth collision returns at the
                        // first check.
                        if(effectorDamageLimitationType == EffectorDamageLimitation.Limited)
                        {
                            if(effectedTargets.Count >= damageLimitCount)
                            {
                                // PasivateSkillObject only stops further hits; the sprite and
                                // particles keep running.
                                if(behaviourAfterExceedTheLimit == BehaviourAfterExceedTheLimit.PasivateSkillObject)
                                {
                                    objePasive = true;
                                }
                                else if(behaviourAfterExceedTheLimit == BehaviourAfterExceedTheLimit.DisableRenderAnimator)
                                {
                                    objePasive = true;
                                    spriteRenderer.enabled = false;
                                    // A null or empty particle list is skipped.
                                    if(particleSystems != null)
                                    {
                                        if(particleSystems.Count > 0)
                                        {
                                            for(int i=0;i < particleSystems.Count;i++)
                                            {
                                                particleSystems[i].Stop();
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        return;
                    // Allied players are not recorded, counted toward the limit or animated.
                    case EffectorType.ForAllies:
                        if(otherPlayer.teamNo != player.teamNo)
                        {
                            return;
                        }

                        EffectToTarget(otherPlayer, data);

                        return;
                }

                return;
            case "TargetBuild":
                targetBuild = targetObje.GetComponent<TargetBuild>();
                switch (effectorType)
                {
                    // Enemy builds are recorded and animate, but no limit check runs on this path.
                    // ForAllies builds fall through to the return below.
                    case EffectorType.ForEnemies:
                        if (targetBuild.teamNo == player.teamNo)
                        {
                            return;
                        }
                        if(dontEffectIfEffected)
                        {
                            if(effectedTargets.Contains(targetBuild))
                            {
                                return;
                            }
                        }

                        EffectToTarget(targetBuild, data);
                        effectedTargets.Add(targetBuild);

                        if(changeAnimationOnCollide)
                        {
                            animator.SetTrigger(animationTrigger);
                        }

                        return;
                }
                return;
        }
    }

    /// <summary>
    /// Empty override, so exits leave effectedTargets and objePasive as they are.
    /// </summary>
    public override void RemoveCollidedTarget(GameObject playerObje, string tag)
    {
        
    }
}
