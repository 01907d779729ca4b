using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The bots: one AI tree per bot kind, what each bot sees around it, each skill's own logic (when
/// a bot holding the skill uses it), and the kinds each mode's bots take.
/// The arena fighter chases the closest enemy it sees and runs from it when its health is low;
/// the hunter goes for the weakest; the collector picks up healers, buffers and loot; the farmer
/// eats pieces and roams where there are none; the miner and the invader go for the enemy's builds;
/// the defender holds by its side's power source; the raider keeps out of the enemy's skill
/// objects; the boss wards itself, holds the middle and closes in, and hunts late in the game.
/// </summary>
public partial class GameScene
{
    public const int WallLayer = 8, SkillRangeLayer = 9;

    // Players of the player race see pieces, drops and skill objects; mobs see players and builds.
    public readonly StringVariable playerRace = Content.Text("Human"), mobRace = Content.Text("Mob");

    public readonly AI arenaFighter = Content.Asset<AI>("ArenaFighter"), hunter = Content.Asset<AI>("Hunter"),
        collector = Content.Asset<AI>("Collector"), farmer = Content.Asset<AI>("Farmer"), miner = Content.Asset<AI>("Miner"),
        invader = Content.Asset<AI>("Invader"), defender = Content.Asset<AI>("Defender"), raider = Content.Asset<AI>("Raider"),
        boss = Content.Asset<AI>("Boss");

    public Skill ward;
    public DropData heartDrop, hasteDrop;
    public readonly GameEvent_TwoObject pieceEaten = Content.Asset<GameEvent_TwoObject>("PieceEaten");

    // The behaviours that several kinds share: chasing, roaming, eating pieces, and striking with a
    // skill, which holds until the skill's animation ends.
    private readonly AIBehaviour chasing = new AIBehaviour
    {
        aiState = AIState.ChasingTheEnemy, priority = 1, chaseDistance = 1f,
        behaviourLocker = Locker("ChaseLock", LockType.BreakIfPriorityHigher, 1f)
    };
    private readonly AIBehaviour roaming = new AIBehaviour
    {
        aiState = AIState.SearchingEnemy, priority = 1, behaviourLocker = Locker("RoamLock", LockType.BreakIfPriorityHigher, 2f)
    };
    private readonly AIBehaviour farming = new AIBehaviour { aiState = AIState.FarmingPiece, priority = 1, moveType = MoveType.MoveByPosition };
    private readonly AIBehaviour attacking = new AIBehaviour
    {
        aiState = AIState.AttackingAndChasingTheEnemy, priority = 2, chaseDistance = 1f,
        behaviourLocker = Locker("AttackLock", LockType.UnbreakableUntil_CharacterAttackAnimationEnd, 1f)
    };
    private readonly ActiveSkillsPack guardedSkills = Content.Asset<ActiveSkillsPack>("GuardedSkills");

    private void BuildBots()
    {
        // What a bot sees: enemies within 10 units on each axis.
        PlayerStateSetter sight = playerPrefab.GetComponent<PlayerStateSetter>();
        sight.playerStateArea = new Vector2(10f, 10f);
        sight.controllerType_Player = playerRace;
        sight.controllerType_Mob = mobRace;
        // The rule hears of every piece eaten, and tells its eater's controller.
        piecePrefab.GetComponent<Piece>().pieceEaten = pieceEaten;
        Listen(pieceEaten, gameRuleInterface.PieceEaten);

        AIBehaviour_Idle idle = Act<AIBehaviour_Idle>("Idle", new AIBehaviour { aiState = AIState.Idle, priority = 0 });
        AILogic_SortEnemyByDistance closestFirst = Step<AILogic_SortEnemyByDistance>("ClosestEnemyFirst",
            Step<AILogic_ForEveryPlayer>("ForEveryEnemy", Act<AIBehaviour_ChaseTheEnemy>("ChaseTheEnemy", chasing)));

        AILogic_CheckEnemyCountInArea anyEnemy = Step<AILogic_CheckEnemyCountInArea>("AnyEnemyInArea",
            Step<AILogic_SortEnemyByDistance>("ClosestEnemyToFlee", Act<AIBehaviour_RunAwayFromEnemy>("RunAwayFromEnemy", new AIBehaviour { aiState = AIState.RunningAway, priority = 3 })));
        anyEnemy.condition = CompareCondition.Greater;
        AILogic_CheckPlayerHealth_ByRate lowHealth = Step<AILogic_CheckPlayerHealth_ByRate>("LowHealth", anyEnemy);
        lowHealth.condition = CompareCondition.Lower;
        lowHealth.compareAmount = 30f;

        arenaFighter.thinkTime = 0.5f;
        arenaFighter.logics.AddRange(new AILogic[] { idle, closestFirst, lowHealth });

        // The skills' own logic: every bot that holds a skill gets it.
        slash.skillLogics.Add(StrikeLogic(slash));
        BuildSkillObjeSight();

        Hunter(idle, lowHealth);
        Collector(idle, closestFirst, lowHealth);
        // Where no walls close the arena, the roaming kinds come back when 10 units from its middle,
        // and from 16 units even when chasing or fleeing.
        AILogic bounds = Hold("Arena", true, Vector3.zero, (16f, 4), (10f, 1));
        Farmer(idle, closestFirst, lowHealth, bounds);
        Miners(idle, closestFirst, lowHealth, bounds);
        Raider(idle, closestFirst, lowHealth, bounds);
        Boss(idle);

        guardedSkills.activeSkillNames.AddRange(new[] { slash.skillName, guard.skillName });
        // The arena's teams take the fighter, the hunter and the collector in turn.
        GameMode arena = game.gameModes.Find(m => m.modeName.value == "Solo_Arena");
        AI[] arenaKinds = { arenaFighter, hunter, collector };
        for (int i = 1; i < arena.playerTypes.teams.Count; i++)
        {
            Kinds(arena, i, arenaKinds[(i - 1) % arenaKinds.Length]);
        }
        for (int i = 0; i < ioMode.playerTypes.teams.Count; i++)
        {
            Kinds(ioMode, i, farmer);
        }
        for (int i = 0; i < miningMode.playerTypes.teams.Count; i++)
        {
            Kinds(miningMode, i, miner);
        }
        Kinds(hrsMode, 0, raider);
        Kinds(hrsMode, 1, boss);
        Kinds(iohrMode, 0, defender);
        Kinds(iohrMode, 1, invader);
        Remedies(arena);
    }

    /// <summary>
    /// A striking skill's logic: with an enemy in its range and the skill ready, strike the closest
    /// enemy and keep after it; with only an enemy build in range, strike the build.
    /// </summary>
    private AILogic StrikeLogic(Skill skill)
    {
        AIBehaviour striking = new AIBehaviour(attacking) { useSkill = skill.skillName };
        AIBehaviour strikingBuild = new AIBehaviour(striking) { aiState = AIState.Attacking };
        SkillLogic_IfThereIsTargetInRange inRange = Content.Asset<SkillLogic_IfThereIsTargetInRange>(skill.name + "TargetInRange");
        inRange.skillName = skill.skillName;
        inRange.cases.Add(new Elif_CompareCondition_TargetType
        {
            targetType = TargetType.Enemy, condition = CompareCondition.Greater,
            dataCollector = Ready<SkillLogic_IfSkillIsntOnCooldown>(skill, Act<SkillLogic_UseSkillAndChase_AtZero>("StrikeClosestEnemy", striking))
        });
        AILogic_GetDirectionFromPosition towardBuild = Step<AILogic_GetDirectionFromPosition>("TowardBuild",
            Step<AILogic_AddLocalVectorToPlayerPos>("PointTowardBuild", Act<SkillLogic_UseSkill>("StrikeBuild", strikingBuild)));
        towardBuild.directionType = DirectionType.Specific;
        inRange.cases.Add(new Elif_CompareCondition_TargetType
        {
            targetType = TargetType.Build, condition = CompareCondition.Greater,
            dataCollector = Ready<SkillLogic_IfSkillIsntOnCooldown>(skill, Step<AILogic_GetEnemyTargetBuild_At0>("BuildToStrike", towardBuild))
        });
        return inRange;
    }

    /// <summary>
    /// The skill objects that bots keep out of: Blaze's fire and Snare's zone lie on the skill range
    /// layer, with four safe places around each; the arena's walls lie on the wall layer.
    /// </summary>
    private void BuildSkillObjeSight()
    {
        foreach (Skill skill in new[] { blaze, snare })
        {
            GameObject obje = skill.skillPrefab;
            obje.layer = SkillRangeLayer;
            SkillObjeController controller = obje.GetComponent<SkillObjeController>();
            CircleCollider2D range = obje.GetComponent<CircleCollider2D>();
            controller.rangeCollider = range;
            for (int i = 0; i < 4; i++)
            {
                GameObject place = Child(obje, "SafePlace");
                place.transform.localPosition = Quaternion.Euler(0f, 0f, i * 90f) * Vector3.right * (range.radius + 1f);
                controller.safePlaces.Add(place.transform);
            }
        }
        foreach (GameMode mode in game.gameModes)
        {
            foreach (Wall wall in mode.enviorementSetter.enviorementObject.GetComponentsInChildren<Wall>(true))
            {
                wall.gameObject.layer = WallLayer;
            }
        }
    }

    /// <summary>The hunter goes for the wounded weaker than itself, then a wounded one close by once grown, then the weakest.</summary>
    private void Hunter(AILogic idle, AILogic lowHealth)
    {
        AIBehaviour_ChaseTheEnemy chase = Act<AIBehaviour_ChaseTheEnemy>("HuntTheEnemy", chasing);

        AILogic_CompareEnemyHealthByMe weaker = Step<AILogic_CompareEnemyHealthByMe>("WeakerThanMe", chase);
        weaker.compareCondition = CompareCondition.Lower;
        AILogic_CheckChasingPlayerHealth wounded = Content.Asset<AILogic_CheckChasingPlayerHealth>("Wounded");
        wounded.conditions.Add(new Elif_CompareCondition_float { condition = CompareCondition.Lower, requiredCount = 0.5f, dataCollector = weaker });
        AILogic_SortEnemyByDistance woundedFirst = Step<AILogic_SortEnemyByDistance>("ClosestEnemyToHunt", Step<AILogic_ForEveryPlayer>("ForEveryPrey", wounded));

        AILogic_CompareDistanceByMe_v2 close = Content.Asset<AILogic_CompareDistanceByMe_v2>("PreyClose");
        close.conditions.Add(new Elif_CompareCondition { condition = CompareCondition.Lower, requiredCount = 3, dataCollector = chase });
        AILogic_CheckPlayerHealthRate hurt = Content.Asset<AILogic_CheckPlayerHealthRate>("PreyHurt");
        hurt.conditions.Add(new Elif_CompareCondition_float { condition = CompareCondition.Lower, requiredCount = 0.8f, dataCollector = close });
        AILogic_CompareMyLevel grown = Step<AILogic_CompareMyLevel>("Grown", Seen("AnyPrey", Step<AILogic_GetRandomEnemy>("RandomPrey", hurt)));
        grown.condition = CompareCondition.GreaterEqual;
        grown.compareLevel = 2;

        AILogic weakest = Seen("AnyEnemyToHunt", Step<AILogic_GetMinHealthEnemy>("WeakestEnemy",
            Step<AILogic_CheckEnemyDamageImmunity>("NotImmune", chase)));

        hunter.thinkTime = 0.5f;
        hunter.logics.AddRange(new AILogic[] { idle, woundedFirst, grown, weakest, lowHealth });
    }

    /// <summary>
    /// The collector runs for a healer when hurt, picks up buffers (guarding itself on the way) and
    /// the rarest loot near it, fights what comes close and turns away from the walls.
    /// </summary>
    private void Collector(AILogic idle, AILogic closestFirst, AILogic lowHealth)
    {
        BehaviourLocker dropLock = Locker("DropLock", LockType.BreakIfPriorityHigher, 2f);
        AIBehaviour goingDrop = new AIBehaviour { aiState = AIState.GoingDrop, priority = 1, behaviourLocker = dropLock };
        AIBehaviour guardedDrop = new AIBehaviour(goingDrop) { useSkill = guard.skillName };
        AIBehaviour healing = new AIBehaviour(goingDrop) { priority = 4 };
        AIBehaviour rushing = new AIBehaviour { aiState = AIState.RunningAway, priority = 4, moveType = MoveType.MoveByPosition };
        AIBehaviour cornered = new AIBehaviour { aiState = AIState.GettingAwayFromCorner, priority = 5 };
        cornered.behaviourLocker = Locker("CornerLock", LockType.Unbreakable, 0.5f);

        AILogic_CompareDistanceByMe_v2 near = Content.Asset<AILogic_CompareDistanceByMe_v2>("LootNear");
        near.conditions.Add(new Elif_CompareCondition { condition = CompareCondition.Lower, requiredCount = 8, dataCollector = Act<AILogic_GoDrop>("GoLoot", goingDrop) });
        AILogic loot = Step<AILogic_IfThereIsStorableObject>("IfLoot", Step<AILogic_GetRarestStorable>("RarestLoot", near));

        AILogic_CheckBufferDropCount anyBuffer = Step<AILogic_CheckBufferDropCount>("AnyBuffer",
            Step<AILogic_GetBuffer_At0>("FirstBuffer", Act<AILogic_GoDrop>("GoBuffer", guardedDrop)));
        anyBuffer.compareCondition = CompareCondition.Greater;

        AILogic_CheckHealerDropCount anyHealer = Step<AILogic_CheckHealerDropCount>("AnyHealer",
            Step<AILogic_GetClosestsHealer>("ClosestHealer", Act<AILogic_GoDrop>("GoHealer", healing)));
        anyHealer.compareCondition = CompareCondition.Greater;
        AILogic_CheckPlayerHealAbility canHeal = Step<AILogic_CheckPlayerHealAbility>("CanHeal", anyHealer);
        canHeal.condition = true;
        AILogic_CheckHealthRate_v2 hurt = Content.Asset<AILogic_CheckHealthRate_v2>("HurtEnoughToHeal");
        hurt.conditions.Add(new Elif_CompareCondition_float { condition = CompareCondition.Lower, requiredCount = 0.5f, dataCollector = canHeal });

        AILogic_CheckHealerDropCount healerLying = Step<AILogic_CheckHealerDropCount>("HealerLying",
            Step<AILogic_GetHealerBuffer_At0>("FirstHealer", Act<AILogic_GoPosition>("RushToHealer", rushing)));
        healerLying.compareCondition = CompareCondition.Greater;
        AILogic_CompareMyHealth dying = Step<AILogic_CompareMyHealth>("Dying", healerLying);
        dying.condition = CompareCondition.Lower;
        dying.amount = 30;

        AILogic_IfCornerOnDirection corner = Step<AILogic_IfCornerOnDirection>("WallAhead", Act<AILogic_GoDirection>("AwayFromWall", cornered));
        corner.distance = 1.5f;
        corner.layerMask = 1 << WallLayer;

        collector.thinkTime = 0.5f;
        collector.logics.AddRange(new AILogic[] { idle, anyBuffer, loot, closestFirst, lowHealth, hurt, dying, corner });

        // Guard: braced when an enemy's skill object is on it, if it may act.
        AILogic_IfSkillObjeEffectingMe threatOnMe = Step<AILogic_IfSkillObjeEffectingMe>("ThreatOnMe", Act<SkillLogic_UseSkill>("Brace", Braced(guard)));
        threatOnMe.skillLayer = 1 << SkillRangeLayer;
        AILogic_CheckPlayerAttackAbility mayGuard = Step<AILogic_CheckPlayerAttackAbility>("MayGuard", Step<AILogic_ForEverySkillObject>("ForEveryThreat", threatOnMe));
        mayGuard.condition = true;
        SkillLogic_IfSkillIsntOnCooldown_v1 guardReady = Ready<SkillLogic_IfSkillIsntOnCooldown_v1>(guard, mayGuard);
        guardReady.elseCase_collector = Content.Asset<AILogic_Base>("NothingToDo");
        guard.skillLogics.Add(guardReady);
    }

    /// <summary>The farmer eats the closest safe pieces until its element is grown, then fights first; it roams when idle.</summary>
    private void Farmer(AILogic idle, AILogic closestFirst, AILogic lowHealth, AILogic bounds)
    {
        AILogic_GoPosition farm = Act<AILogic_GoPosition>("GoPiece", farming);
        AILogic_ForEveryPiece everyPiece = Step<AILogic_ForEveryPiece>("ForEveryPiece", Safe("SafeWayToPiece", farm));
        everyPiece.elseCaseDataCollector = Clear("ClearPiece", farm, WayType.Point, SkillRangeLayer);
        AILogic_CompareMyElementLevel ungrown = Step<AILogic_CompareMyElementLevel>("Ungrown", Step<AILogic_IfThereIsPieceInArea>("IfPiece",
            Step<AILogic_SortPieceListByDistance>("ClosestPieceFirst", everyPiece)));
        ungrown.condition = CompareCondition.Lower;
        ungrown.compareLevel = 3;

        AILogic anyPiece = Step<AILogic_IfThereIsPieceInArea>("IfAnyPiece", Step<AILogic_GetClosestsPiece>("ClosestPiece", farm));

        AILogic_GoDirection roam = Act<AILogic_GoDirection>("Roam", roaming);
        AILogic_GenerateRandomDirection someWay = Step<AILogic_GenerateRandomDirection>("RandomWay", Safe("SafeWay", roam));
        someWay.elseCaseCollector = roam;
        someWay.maxTryCount = 8;
        AILogic_CheckState idleNow = Step<AILogic_CheckState>("IdleNow", someWay);
        idleNow.requiredState = AIState.Idle;

        farmer.thinkTime = 0.5f;
        farmer.logics.AddRange(new AILogic[] { idle, ungrown, closestFirst, anyPiece, bounds, idleNow, lowHealth });
    }

    /// <summary>
    /// The miner goes for the enemy builds it sees (lodes), else keeps on ahead until a wall, else
    /// wanders. The invader marches along its row toward the enemy's power source and strikes it;
    /// the defender keeps by its own.
    /// </summary>
    private void Miners(AILogic idle, AILogic closestFirst, AILogic lowHealth, AILogic bounds)
    {
        AILogic_GetDirectionFromPosition aside = Step<AILogic_GetDirectionFromPosition>("AlmostTowardBuild",
            Act<AILogic_GoDirection>("ApproachBuild", new AIBehaviour(roaming) { behaviourLocker = null }));
        aside.directionType = DirectionType.Random;
        aside.angleStart = -10f;
        aside.angleEnd = 10f;
        AILogic_CompareDistanceByMe far = Step<AILogic_CompareDistanceByMe>("BuildFar", aside);
        far.compareCondition = CompareCondition.Greater;
        far.compareDistance = 1.5f;
        AILogic approach = Step<AILogic_IfThereIsTargetBuild>("IfEnemyBuild", Step<AILogic_GetEnemyTargetBuild_At0>("EnemyBuild", far));

        AILogic ahead = Step<AILogic_GetPlayerRightVector>("Facing", Step<AILogic_AddLocalVectorToPlayerPos>("PointAhead",
            Clear("NoWallAhead", Act<AILogic_GoPosition>("GoAhead", new AIBehaviour(roaming) { behaviourLocker = null }), WayType.Point, WallLayer)));

        miner.thinkTime = 0.5f;
        miner.logics.AddRange(new AILogic[] { idle, approach, closestFirst, bounds, ahead, Act<AILogic_GoRandomDirection>("Wander", roaming), lowHealth });

        AIBehaviour marching = new AIBehaviour { aiState = AIState.SearchingEnemy, priority = 1 };
        AILogic_IfYAxisFarFromWantedY offRow = Content.Asset<AILogic_IfYAxisFarFromWantedY>("OffRow");
        offRow.positionType = PositionType.World;
        AILogic_GetClosestsYAxiyVector onRow = Step<AILogic_GetClosestsYAxiyVector>("OnRow", Act<AILogic_GoPosition>("BackToRow", marching));
        onRow.positionType = PositionType.World;
        offRow.conditions.Add(new Elif_CompareCondition_float { condition = CompareCondition.Greater, requiredCount = 2f, dataCollector = onRow });
        AILogic_GoSpecificDirection forward = Step<AILogic_GoSpecificDirection>("TowardPowerSource",
            Safe("SafeMarch", Act<AILogic_GoDirection>("March", marching)));
        forward.specificDirection = Vector3.right;

        invader.thinkTime = 0.5f;
        invader.logics.AddRange(new AILogic[] { idle, approach, closestFirst, bounds, offRow, forward, lowHealth });

        defender.thinkTime = 0.5f;
        Vector3 source = iohrMode.enviorementSetter.enviorementObject.transform.Find("PowerSourceArea").position;
        defender.logics.AddRange(new AILogic[] { idle, Hold("PowerSource", false, source, (3f, 1)), closestFirst, lowHealth });
    }

    /// <summary>The raider keeps out of enemy skill objects, fights the enemy it sees and eats pieces when there is none.</summary>
    private void Raider(AILogic idle, AILogic closestFirst, AILogic lowHealth, AILogic bounds)
    {
        AIBehaviour dodging = new AIBehaviour { aiState = AIState.RunningAway, priority = 5, moveType = MoveType.MoveByPosition };
        AIBehaviour_GoClosestsSafePlace safePlace = Act<AIBehaviour_GoClosestsSafePlace>("GoClosestsSafePlace", dodging);
        safePlace.nonWalkableLayer = 1 << WallLayer;
        AILogic_IfSkillObjeEffectingMe onMe = Step<AILogic_IfSkillObjeEffectingMe>("SkillObjeOnMe", safePlace);
        onMe.skillLayer = 1 << SkillRangeLayer;
        AILogic_CheckPlayerMoveAbility canMove = Step<AILogic_CheckPlayerMoveAbility>("CanMove", Step<AILogic_ForEverySkillObject>("ForEverySkillObject", onMe));
        canMove.condition = true;

        AILogic clearWay = Clear("ClearWayOut", Act<AILogic_GoPosition>("StepAside", new AIBehaviour(dodging) { priority = 4 }), WayType.Direction, SkillRangeLayer);
        AILogic_CompareDistanceByMe_v2 nearSkillObje = Content.Asset<AILogic_CompareDistanceByMe_v2>("SkillObjeNear");
        nearSkillObje.conditions.Add(new Elif_CompareCondition { condition = CompareCondition.Lower, requiredCount = 3, dataCollector = Step<AILogic_ForEverySafePoint>("ForEverySafePoint", clearWay) });
        AILogic skillObjeNear = Step<AILogic_IfThereIsEnemySkillObjeInArea>("IfEnemySkillObje", Step<AILogic_GetClosestsSkillObject>("ClosestSkillObje", nearSkillObje));

        AILogic pieces = Step<AILogic_IfThereIsPieceInArea>("IfPieceToRaid", Step<AILogic_SortPieceListByDistance>("ClosestPieceToRaid",
            Act<AILogic_FarmPiece_AtZero>("FarmClosestsPiece", farming)));

        raider.thinkTime = 0.5f;
        raider.logics.AddRange(new AILogic[] { idle, closestFirst, pieces, bounds, lowHealth, skillObjeNear, canMove });
    }

    /// <summary>
    /// The boss: its own stats and skills (Slash, Blaze and Ward, immunity to everything for a
    /// while). It wards itself as it comes in and when its health is below half, closes in while
    /// two of its skills are ready, else holds the middle, and after two minutes hunts any enemy.
    /// </summary>
    private void Boss(AILogic idle)
    {
        ward = NewSkill("Ward", content.earth, 8f, SkillUsageType.SelfUsage);
        Immuniser immunity = Content.Asset<Immuniser>("WardImmunity");
        immunity.immuneToEverything = true;
        immunity.effectTime = 3f;
        immunity.removeEffetsAfterEffectTime = true;
        ward.effectPack = Pack(immunity);
        WeaponData staff = game.weaponAttacher.weapons[0];
        SkillState(staff, ward, "OnSelfEffect", 0.4f);
        staff.skills.Add(ward);

        AIBehaviour warding = Braced(ward);
        AILogic_ImmunityToEverything notImmune = Step<AILogic_ImmunityToEverything>("NotWarded", Act<SkillLogic_UseSkill>("WardNow", warding));
        AILogic_CheckAliveTime justCame = Content.Asset<AILogic_CheckAliveTime>("JustCame");
        justCame.conditions.Add(new Elif_CompareCondition { condition = CompareCondition.Lower, requiredCount = 2, dataCollector = notImmune });
        AILogic_CheckPlayerHealth_ByRate halfHealth = Step<AILogic_CheckPlayerHealth_ByRate>("BelowHalf", notImmune);
        halfHealth.condition = CompareCondition.Lower;
        halfHealth.compareAmount = 50f;
        SkillLogic_IfSkillIsntOnCooldown_v1 wardReady = Ready<SkillLogic_IfSkillIsntOnCooldown_v1>(ward, halfHealth);
        wardReady.elseCase_collector = Content.Asset<AILogic_Base>("WardNotReady");
        ward.skillLogics.Add(wardReady);

        // Blaze on an enemy close by, else ahead while an enemy is in sight.
        AIBehaviour burning = new AIBehaviour(Braced(blaze)) { priority = 3 };
        AILogic_CompareDistanceByMe_v2 close = Content.Asset<AILogic_CompareDistanceByMe_v2>("CloseToBurn");
        close.conditions.Add(new Elif_CompareCondition { condition = CompareCondition.Lower, requiredCount = 4, dataCollector = Act<SkillLogic_UseSkill>("BurnEnemy", burning) });
        blaze.skillLogics.Add(Ready<SkillLogic_IfSkillIsntOnCooldown>(blaze, Step<AILogic_ForEveryPlayer>("ForEveryOneToBurn", close)));
        blaze.skillLogics.Add(Ready<SkillLogic_IfSkillIsntOnCooldown>(blaze, Seen("AnyOneToBurn", Act<SkillLogic_UseSkillByCurrentDirection>("BurnAhead", burning))));

        AILogic_CompareActiveSkillCount skillsReady = Step<AILogic_CompareActiveSkillCount>("SkillsReady", Seen("AnyEnemyToClose",
            Act<AILogic_GetCloserToClosestEnemy>("CloseIn", new AIBehaviour(roaming) { behaviourLocker = null })));
        skillsReady.compareCondition = CompareCondition.GreaterEqual;
        skillsReady.requiredCount = 2;

        AILogic_CheckGameTime late = Content.Asset<AILogic_CheckGameTime>("LateInTheGame");
        late.conditions.Add(new Elif_CompareCondition
        {
            condition = CompareCondition.Greater, requiredCount = 120,
            dataCollector = Seen("AnyEnemyToEnrage", Step<AILogic_GetAnyEnemy>("AnyEnemy", Act<AIBehaviour_ChaseTheEnemy>("Enraged", new AIBehaviour(chasing) { priority = 3 })))
        });

        boss.thinkTime = 0.5f;
        // It keeps to the middle, and even when hunting never goes far from it.
        boss.logics.AddRange(new AILogic[] { idle, skillsReady, Hold("Middle", true, Vector3.zero, (12f, 4), (4f, 1)), late, justCame });

        PlayerType captain = hrsMode.playerTypes.teams[1].players[0];
        captain.race = mobRace;
        ActiveSkillsPack bossSkills = Content.Asset<ActiveSkillsPack>("BossSkills");
        bossSkills.activeSkillNames.AddRange(new[] { slash.skillName, blaze.skillName, ward.skillName });
        captain.activeSkillPacks = new List<ActiveSkillsPack> { bossSkills };
        Skin armour = Content.Asset<Skin>("CaptainArmour");
        armour.skinType = content.bodyType;
        armour.skinName = armour.name;
        armour.sprite = new Sprite { name = armour.name + "Icon" };
        armour.skinEffects.Add(Stat("CaptainStats", s => { s.baseHealth = 400f; s.baseAttack = 90f; }));
        captain.bodySkins = new List<Skin> { armour };
    }

    /// <summary>Healers and buffers lying in the arena with its loot, that bots see and pick up.</summary>
    private void Remedies(GameMode arena)
    {
        heartDrop = Remedy("Heart", Pack(heal));
        globalStateManager.instantHealerDropType = heartDrop.dropItem.collectableType;
        Buff haste = Content.Asset<Buff>("Haste");
        haste.speedRate = 0.5f;
        haste.effectTime = 3f;
        haste.removeEffetsAfterEffectTime = true;
        hasteDrop = Remedy("Haste", Pack(haste));
        globalStateManager.instantBufferDropType = hasteDrop.dropItem.collectableType;
        GameObject world = arena.enviorementSetter.enviorementObject;
        ModeEnviorement enviorement = world.GetComponent<ModeEnviorement>();
        enviorement.enviorementDropPacks.Add(new EnviorementDropPack
        {
            packName = Content.Text("Remedies"), random = true, parentObje = Child(world, "Remedies"),
            dropData = new List<DropData> { heartDrop, hasteDrop }, spawnPack = enviorement.enviorementDropPacks[0].spawnPack,
            spawnSetCounts = new List<int> { 2 }
        });
    }

    private static DropData Remedy(string name, EffectPack effects)
    {
        DropData drop = Loot(Content.Item(Content.Text(name), InventoryItemType.InstantBuffer, false), 1, DropLoseCondition.RemoveOnUsage);
        drop.usageEffects = effects;
        return drop;
    }

    /// <summary>The bots of the mode's team take the kind; the collector and the raider hold Guard besides the Slash.</summary>
    private void Kinds(GameMode mode, int team, AI kind)
    {
        foreach (PlayerType player in mode.playerTypes.teams[team].players.FindAll(p => p.controller == botType))
        {
            player.ais = new List<AI> { kind };
            if (kind == collector || kind == raider) player.activeSkillPacks = new List<ActiveSkillsPack> { guardedSkills };
        }
    }

    /// <summary>
    /// Back to a point (in the world, or from the players' parent) when farther from it than a
    /// bound's distance, with that bound's priority; the farthest bound first.
    /// </summary>
    private static AILogic Hold(string name, bool fromParent, Vector3 point, params (float distance, int priority)[] bounds)
    {
        AILogic_IfPositionFarFromPoint far = Content.Asset<AILogic_IfPositionFarFromPoint>("FarFrom" + name);
        far.positionType = fromParent ? PositionType.Default : PositionType.World;
        far.point = point;
        foreach ((float distance, int priority) in bounds)
        {
            AIBehaviour holding = new AIBehaviour { aiState = AIState.SearchingEnemy, priority = priority, moveType = MoveType.MoveByPosition };
            AILogic_GetSpecificPosition there = Step<AILogic_GetSpecificPosition>(name + "Position", Act<AILogic_GoPosition>("Hold" + name, holding));
            there.positionType = fromParent ? PositionType.Wall : PositionType.World;
            there.position = point;
            far.conditions.Add(new Elif_CompareCondition_float { condition = CompareCondition.Greater, requiredCount = distance, dataCollector = there });
        }
        return far;
    }

    /// <summary>A self skill's use: standing still until its animation ends.</summary>
    private AIBehaviour Braced(Skill skill)
    {
        AIBehaviour braced = new AIBehaviour { aiState = AIState.Attacking, priority = 6, useSkill = skill.skillName };
        braced.behaviourLocker = attacking.behaviourLocker;
        return braced;
    }

    /// <summary>Goes on when an enemy is in sight.</summary>
    private static AILogic Seen(string name, AILogic next)
    {
        AILogic_CheckEnemyCountInArea seen = Step<AILogic_CheckEnemyCountInArea>(name, next);
        seen.condition = CompareCondition.Greater;
        return seen;
    }

    /// <summary>Goes on when the skill is off its cooldown.</summary>
    private static T Ready<T>(Skill skill, AILogic next) where T : AILogic_SkillDataProducer
    {
        T ready = Content.Asset<T>(skill.name + "Ready");
        ready.skillName = skill.skillName;
        ready.dataCollector = next;
        return ready;
    }

    /// <summary>Goes on when the way crosses no enemy skill object's range.</summary>
    private static AILogic Safe(string name, AILogic next)
    {
        AILogic_IfDestinationIsSafe safe = Step<AILogic_IfDestinationIsSafe>(name, next);
        safe.activeSkillRangeLayer = 1 << SkillRangeLayer;
        return safe;
    }

    /// <summary>Goes on when the spot, or the way to it, holds nothing of the layer.</summary>
    private static AILogic Clear(string name, AILogic next, WayType wayType, int layer)
    {
        AILogic_IfThereIsNoLayer clear = Step<AILogic_IfThereIsNoLayer>(name, next);
        clear.wayType = wayType;
        clear.layer = 1 << layer;
        return clear;
    }

    /// <summary>A step that hands what it finds to the next.</summary>
    private static T Step<T>(string name, AILogic next) where T : AILogic_DataProducer
    {
        T step = Content.Asset<T>(name);
        step.dataCollector = next;
        return step;
    }

    /// <summary>A step that ends in a behaviour.</summary>
    private static T Act<T>(string name, AIBehaviour behaviour) where T : AILogic_BehaviourCase
    {
        T act = Content.Asset<T>(name);
        act.aibehaviour = behaviour;
        return act;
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
