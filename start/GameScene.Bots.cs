using UnityEngine;

/// <summary>
/// The bots: one AI tree per bot kind, what each bot sees around it, and the range in which its
/// skill finds a target. The arena fighter chases the closest enemy it sees, strikes it with Slash
/// when it stands in the skill's range, and runs from the closest enemy when its health is low.
/// </summary>
public partial class GameScene
{
    public readonly AI arenaFighter = Content.Asset<AI>("ArenaFighter");

    private void BuildBots()
    {
        // What a bot sees: enemies within 10 units on each axis.
        playerPrefab.GetComponent<PlayerStateSetter>().playerStateArea = new Vector2(10f, 10f);

        AIBehaviour idling = new AIBehaviour { aiState = AIState.Idle, priority = 0 };
        AIBehaviour chasing = new AIBehaviour { aiState = AIState.ChasingTheEnemy, priority = 1, chaseDistance = 1f };
        chasing.behaviourLocker = Locker("ChaseLock", LockType.BreakIfPriorityHigher, 1f);
        AIBehaviour attacking = new AIBehaviour { aiState = AIState.AttackingAndChasingTheEnemy, priority = 2, chaseDistance = 1f, useSkill = slash.skillName };
        attacking.behaviourLocker = Locker("AttackLock", LockType.UnbreakableUntil_CharacterAttackAnimationEnd, 1f);
        AIBehaviour fleeing = new AIBehaviour { aiState = AIState.RunningAway, priority = 3 };

        AIBehaviour_Idle idle = Content.Asset<AIBehaviour_Idle>("Idle");
        idle.aibehaviour = idling;

        AIBehaviour_ChaseTheEnemy chase = Content.Asset<AIBehaviour_ChaseTheEnemy>("ChaseTheEnemy");
        chase.aibehaviour = chasing;
        AILogic_ForEveryPlayer everyEnemy = Content.Asset<AILogic_ForEveryPlayer>("ForEveryEnemy");
        everyEnemy.dataCollector = chase;
        AILogic_SortEnemyByDistance closestFirst = Content.Asset<AILogic_SortEnemyByDistance>("ClosestEnemyFirst");
        closestFirst.dataCollector = everyEnemy;

        AIBehaviour_RunAwayFromEnemy runAway = Content.Asset<AIBehaviour_RunAwayFromEnemy>("RunAwayFromEnemy");
        runAway.aibehaviour = fleeing;
        AILogic_SortEnemyByDistance closestToFlee = Content.Asset<AILogic_SortEnemyByDistance>("ClosestEnemyToFlee");
        closestToFlee.dataCollector = runAway;
        AILogic_CheckEnemyCountInArea anyEnemy = Content.Asset<AILogic_CheckEnemyCountInArea>("AnyEnemyInArea");
        anyEnemy.condition = CompareCondition.Greater;
        anyEnemy.enemyCount = 0;
        anyEnemy.dataCollector = closestToFlee;
        AILogic_CheckPlayerHealth_ByRate lowHealth = Content.Asset<AILogic_CheckPlayerHealth_ByRate>("LowHealth");
        lowHealth.condition = CompareCondition.Lower;
        lowHealth.compareAmount = 30f;
        lowHealth.dataCollector = anyEnemy;

        arenaFighter.thinkTime = 0.5f;
        arenaFighter.logics.AddRange(new AILogic[] { idle, closestFirst, lowHealth });

        // The skill brings its own logic to every bot that holds it: strike when an enemy is in range.
        SkillLogic_UseSkillAndChase_AtZero strike = Content.Asset<SkillLogic_UseSkillAndChase_AtZero>("StrikeClosestEnemy");
        strike.aibehaviour = attacking;
        SkillLogic_IfSkillIsntOnCooldown ready = Content.Asset<SkillLogic_IfSkillIsntOnCooldown>("SlashReady");
        ready.skillName = slash.skillName;
        ready.dataCollector = strike;
        SkillLogic_IfThereIsTargetInRange inRange = Content.Asset<SkillLogic_IfThereIsTargetInRange>("SlashTargetInRange");
        inRange.skillName = slash.skillName;
        inRange.cases.Add(new Elif_CompareCondition_TargetType { targetType = TargetType.Enemy, condition = CompareCondition.Greater, requiredCount = 0, dataCollector = ready });
        slash.skillLogics.Add(inRange);
    }

    private static BehaviourLocker Locker(string name, LockType type, float time)
    {
        BehaviourLocker locker = Content.Asset<BehaviourLocker>(name);
        locker.lockType = type;
        locker.lockTime = time;
        return locker;
    }

    /// <summary>A skill's range: a trigger circle around its user that tells which players and builds stand in it.</summary>
    private static GameObject SkillRange(string name, float radius)
    {
        GameObject range = new GameObject(name);
        Engine.KeepOutsideScene(range);
        CircleCollider2D circle = range.AddComponent<CircleCollider2D>();
        circle.isTrigger = true;
        circle.radius = radius;
        range.AddComponent<ColliderChecker>().tags.AddRange(new[] { "Player", "TargetBuild" });
        return range;
    }
}
