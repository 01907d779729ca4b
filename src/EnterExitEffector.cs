/*
 * Applies its effect pack once to each target that enters, and keeps that target in a per-type
 * list until it leaves, dies, or this component is enabled or disabled. CollidedWithTarget routes
 * by tag to Player or TargetBuild and filters by team according to effectorType. It then skips
 * targets already listed, subscribes to their death event and calls EffectToTarget.
 * RemoveCollidedTarget undoes the list entry and the subscription and then hands on to the base
 * Effector, so each path that drops a target goes through it.
 */
using System.Collections.Generic;
using UnityEngine;
using IOUtils;

public class EnterExitEffector : Effector
{
    public EffectPack effectPack;

    [ReadOnly] public List<Player> collidedPlayers;
    [ReadOnly] public List<TargetBuild> collidedBuilds;

    TargetBuild targetBuild;
    Player otherPlayer;
    Spawnable target;

    /// <summary>
    /// Hides the base Awake with new but calls it first, so base setup still runs before the lists
    /// are created.
    /// </summary>
    protected new void Awake()
    {
        base.Awake();
        collidedPlayers = new List<Player>();
        collidedBuilds = new List<TargetBuild>();
    }

    /// <summary>
    /// Drops any targets left from an earlier activation. The loops run backwards because
    /// RemoveCollidedTarget removes from the very list being walked.
    /// </summary>
    private void OnEnable() {
        base.OnEnable();
        for(int i=collidedPlayers.Count-1;i>=0;i--)
        {
            RemoveCollidedTarget(collidedPlayers[i].gameObject, collidedPlayers[i].gameObject.tag);
        }
        for(int i=collidedBuilds.Count-1;i>=0;i--)
        {
            RemoveCollidedTarget(collidedBuilds[i].gameObject, collidedBuilds[i].gameObject.tag);
        }
        // Clear catches entries that RemoveCollidedTarget skipped, such as an object whose tag now
        // matches neither case.
        collidedPlayers.Clear();
        collidedBuilds.Clear();
    }

    /// <summary>
    /// Releases every target on deactivation, so no death subscription outlives the active period.
    /// </summary>
    private void OnDisable() {
        base.OnDisable();
        for(int i=collidedPlayers.Count-1;i>=0;i--)
        {
            RemoveCollidedTarget(collidedPlayers[i].gameObject, collidedPlayers[i].gameObject.tag);
        }
        for(int i=collidedBuilds.Count-1;i>=0;i--)
        {
            RemoveCollidedTarget(collidedBuilds[i].gameObject, collidedBuilds[i].gameObject.tag);
        }
        collidedPlayers.Clear();
        collidedBuilds.Clear();
    }

        public override void CollidedWithTarget(GameObject targetObje, string tag)
        {
            switch (tag)
            {
                case "Player":
                    otherPlayer = targetObje.GetComponent<Player>();
                    switch (effectorType)
                    {
                        case EffectorType.ForEnemies:
                            // Same-team players are ignored when targeting enemies; the ForAllies
                            // case below is the mirror check.
                            if (otherPlayer.teamNo == player.teamNo)
                            {
                                return;
                            }
                            // Without this check, re-entering while still listed would apply the
                            // pack twice and subscribe twice to EOnDie.
                            if(collidedPlayers.Contains(otherPlayer))
                            {
                                return;
                            }
                            otherPlayer.EOnDie += OnObjeDie;
                            collidedPlayers.Add(otherPlayer);
                            EffectToTarget(otherPlayer, effectPack);

                            return;
                        case EffectorType.ForAllies:
                            if (otherPlayer.teamNo != player.teamNo)
                            {
                                return;
                            }
                            if(collidedPlayers.Contains(otherPlayer))
                            {
                                return;
                            }
                            otherPlayer.EOnDie += OnObjeDie;
                            collidedPlayers.Add(otherPlayer);
                            EffectToTarget(otherPlayer, effectPack);

                            return;

                    }

                    // Any other effectorType ends here, so the player is neither listed nor
                    // affected.
                    return;
                case "TargetBuild":
                    targetBuild = targetObje.GetComponent<TargetBuild>();
                    switch (effectorType)
                    {
                        case EffectorType.ForEnemies:
                            if (targetBuild.teamNo == player.teamNo)
                            {
                                return;
                            }
                            if(collidedBuilds.Contains(targetBuild))
                            {
                                return;
                            }
                            targetBuild.EOnDie += OnObjeDie;
                            collidedBuilds.Add(targetBuild);
                            EffectToTarget(targetBuild, effectPack);

                            return;
                        case EffectorType.ForAllies:
                            if (targetBuild.teamNo != player.teamNo)
                            {
                                return;
                            }
                            if(collidedBuilds.Contains(targetBuild))
                            {
                                return;
                            }
                            targetBuild.EOnDie += OnObjeDie;
                            collidedBuilds.Add(targetBuild);
                            EffectToTarget(targetBuild, effectPack);

                            return;
                    }
                    return;
            }
        }

    /// <summary>
    /// Death handler that routes the dead object through RemoveCollidedTarget by its tag, so list
    /// and subscription are cleaned the same way as on exit.
    /// </summary>
    public void OnObjeDie(GameObject source)
    {
        RemoveCollidedTarget(source, source.tag);
    }

        /// <summary>
        /// Re-reads the component from the object, removes it from the matching list and
        /// unsubscribes. Remove leaves the list unchanged for a target that isn't listed. An
        /// unknown tag does nothing, not even the base call.
        /// </summary>
        public override void RemoveCollidedTarget(GameObject targetObje, string tag)
        {
            switch (tag)
            {
                case "Player":
                    otherPlayer = targetObje.GetComponent<Player>();

                    collidedPlayers.Remove(otherPlayer);
                    otherPlayer.EOnDie -= OnObjeDie;
                    
                    base.RemoveCollidedTarget(targetObje, tag);
                    return;
                case "TargetBuild":
                    targetBuild = targetObje.GetComponent<TargetBuild>();

                    collidedBuilds.Remove(targetBuild);
                    targetBuild.EOnDie -= OnObjeDie;
                    
                    base.RemoveCollidedTarget(targetObje, tag);
                    return;
            }
        }
}
