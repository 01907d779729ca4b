/*
 * Applies effect packs at a fixed interval to every target that stays in contact.
 * CollidedWithTarget lists qualifying players and enemy builds and subscribes to their death;
 * RemoveCollidedTarget and OnObjeDie remove them again. While damaging is set, Update waits
 * effectTime and then applies the current pack from data to each listed target. It then either
 * repeats the same pack, when useEffectLoop is on, or moves to the next pack and stops after the
 * last. OnEnable resets the timer, the index and both lists, and turns damaging on.
 */
using System.Collections.Generic;
using UnityEngine;

public class OnStayEffector : Effector
{
    public List<EffectPack> data;
    public bool useEffectLoop;
    public float effectTime;

    [ReadOnly] public List<Player> collidedPlayers;
    [ReadOnly] public List<TargetBuild> collidedBuilds;
    [ReadOnly] public bool damaging;

    /// <summary>
    /// Seconds accumulated since the last tick.
    /// </summary>
    float timer;
    /// <summary>
    /// Index into data of the pack applied on the next tick.
    /// </summary>
    int currentEffectIndex;

    Player otherPlayer;
    TargetBuild targetBuild;

    protected new void Awake()
    {
        base.Awake();
        collidedPlayers = new List<Player>();
        collidedBuilds = new List<TargetBuild>();
    }

    private void OnEnable() {
        base.OnEnable();

        timer = 0;
        currentEffectIndex = 0;
        // Loops run backwards because each removal shrinks the list being walked.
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
        // Set last, so ticking starts only after stale targets are cleared.
        damaging = true;
    }

    private void OnDisable() {
        base.OnDisable();
        // Stops ticking before releasing targets and their death subscriptions.
        damaging = false;
        for(int i=collidedPlayers.Count-1;i>=0;i--)
        {
            RemoveCollidedTarget(collidedPlayers[i].gameObject, collidedPlayers[i].gameObject.tag);
        }
        for(int i=collidedBuilds.Count-1;i>=0;i--)
        {
            RemoveCollidedTarget(collidedBuilds[i].gameObject, collidedBuilds[i].gameObject.tag);
        }
        collidedPlayers.Clear();
    }

    public override void CollidedWithTarget(GameObject targetObje, string tag)
    {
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
                        // There is no Contains check, so the same player can be listed more than
                        // once. Each entry receives the pack on every tick, and one Remove call
                        // drops one entry.
                        otherPlayer.EOnDie += OnObjeDie;
                        collidedPlayers.Add(otherPlayer);

                        return;
                    case EffectorType.ForAllies:
                        if(otherPlayer.teamNo != player.teamNo)
                        {
                            return;
                        }
                        otherPlayer.EOnDie += OnObjeDie;
                        collidedPlayers.Add(otherPlayer);

                        return;

                }

                return;
            case "TargetBuild":
                // Only enemy builds are tracked; for ForAllies, builds are ignored.
                targetBuild = targetObje.GetComponent<TargetBuild>();
                switch (effectorType)
                {
                    case EffectorType.ForEnemies:
                        if (targetBuild.teamNo == player.teamNo)
                        {
                            return;
                        }
                        targetBuild.EOnDie += OnObjeDie;
                        collidedBuilds.Add(targetBuild);

                        return;
                }
                return;
        }
    }

    /// <summary>
    /// Removes the target from its list and unsubscribes from its death; unknown tags do nothing.
    /// </summary>
    public override void RemoveCollidedTarget(GameObject targetObje, string tag)
    {
        switch(tag)
        {
            case "Player":
                otherPlayer = targetObje.GetComponent<Player>();

                collidedPlayers.Remove(otherPlayer);
                otherPlayer.EOnDie -= OnObjeDie;
                
                return;
            case "TargetBuild":
                targetBuild = targetObje.GetComponent<TargetBuild>();

                collidedBuilds.Remove(targetBuild);
                targetBuild.EOnDie -= OnObjeDie;
                
                return;
        }
    }

    public void OnObjeDie(GameObject sourceObje)
    {
        RemoveCollidedTarget(sourceObje, sourceObje.tag);
    }

    private void Update() {
        if(damaging)
        {
            timer += Time.deltaTime;
            // Example: with effectTime 0.5 and three packs without looping, packs 0, 1 and 2 land
            // at about 0.5, 1.0 and 1.5 seconds, and then damaging turns off.
            if(timer >= effectTime)
            {
                timer = 0f;
                for(int i=0;i<collidedPlayers.Count;i++)
                {
                    // The limit applies per list and per tick. With damageLimitCount 2 and three
                    // listed players, only indices 0 and 1 are affected; the third starts
                    // receiving once an earlier one is removed.
                    if(effectorDamageLimitationType == EffectorDamageLimitation.Limited)
                    {
                        if(i >= damageLimitCount)
                        {
                            continue;
                        }
                    }

                    EffectToTarget(collidedPlayers[i], data[currentEffectIndex]);
                }
                for(int i=0;i<collidedBuilds.Count;i++)
                {
                    if(effectorDamageLimitationType == EffectorDamageLimitation.Limited)
                    {
                        if(i >= damageLimitCount)
                        {
                            continue;
                        }
                    }

                    EffectToTarget(collidedBuilds[i], data[currentEffectIndex]);
                }

                // With looping on, the index never moves, so the same pack repeats until disabled.
                if(!useEffectLoop)
                {
                    currentEffectIndex++;
                }

                if(currentEffectIndex >= data.Count)
                {
                    damaging = false;
                }
            }
        }
    }
}
