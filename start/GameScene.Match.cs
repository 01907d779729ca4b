/*
 * Assembles a playable match at run time. BuildMatch puts the match managers on one child of
 * managers, hands them all to Game, builds the arena mode, registers the event listeners, and then
 * calls the remaining Build steps. The player, staff, strike, skill holder and arena are
 * GameObjects passed to Engine.KeepOutsideScene as templates, and WirePrefab then fills their
 * empty public fields by reflection. A match runs on events: openMode and setGame start it, the
 * rule's timer raises spawnPlayers, matchStarted and timeIsUp, and gameEnd reaches both the rule
 * and the timer.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The match: the managers that Game joins, the player prefab, each mode's arena and rule, and
/// the events that carry a match from the mode's selection to its end.
/// </summary>
public partial class GameScene
{
    public Game game;
    public EnviorementSetterInterface enviorementInterface;
    public PlayerSpawnerInterface playerSpawnerInterface;
    public GlobalStateManager globalStateManager;
    public ScoreSetter scoreSetter;
    public DropPooler dropPooler;
    public GameObject playerPrefab;
    /// <summary>
    /// Controller and part-type names made once in BuildMatch and shared by the player prefab, the
    /// staff, the player kinds and Game.
    /// </summary>
    public StringVariable humanType, botType, partBody, partHand;
    public Skill slash;
    /// <summary>
    /// Four element tracks, one per element, each with thresholds 4, 8 and 12; every mode and the
    /// player prefab share it.
    /// </summary>
    public ElementsLevelData elementLevels;
    /// <summary>
    /// Lists only Slash's name; every player kind gets this pack.
    /// </summary>
    public ActiveSkillsPack slashPack;
    /// <summary>
    /// Raised through each skill holder's pool; the global state manager listens to it.
    /// </summary>
    public readonly GameEvent_GameObject skillObjeCreated = Content.Asset<GameEvent_GameObject>("SkillObjeCreated");

    /// <summary>
    /// Match flow events; a mode's timer raises spawnPlayers, matchStarted and timeIsUp, and the
    /// rule interface raises gameEnd.
    /// </summary>
    public readonly GameEvent gameEnd = Event("GameEnd"), spawnPlayers = Event("SpawnPlayers"),
        matchStarted = Event("MatchStarted"), timeIsUp = Event("TimeIsUp");
    /// <summary>
    /// Given to the player prefab as onPlayerDie and handled by the rule interface's PlayerDied.
    /// </summary>
    public readonly GameEvent_TwoObject playerDied = Content.Asset<GameEvent_TwoObject>("PlayerDied");
    public readonly GameEvent_Player cameraFocuserChanged = Content.Asset<GameEvent_Player>("CameraFocuserChanged");
    public readonly GameEvent_GameObject gameBackgroundCreated = Content.Asset<GameEvent_GameObject>("GameBackgroundCreated");
    /// <summary>
    /// Every mode's rule raises this with a situation name, and the rule interface's
    /// GameEndedWithSituation handles it.
    /// </summary>
    public readonly GameEvent_StringVariable gameEnded = Content.Asset<GameEvent_StringVariable>("GameEnded");

    private void BuildMatch()
    {
        Content c = content;
        humanType = Content.Text("Human");
        botType = Content.Text("Bot");
        partBody = Content.Text("BodyPart");
        partHand = Content.Text("HandPart");
        // All match managers share this one object under managers.
        GameObject match = Child(managers, "Match");

        globalStateManager = match.AddComponent<GlobalStateManager>();
        scoreSetter = match.AddComponent<ScoreSetter>();
        scoreSetter.inventorySetter = inventorySetter;
        scoreSetter.expType = c.experience;
        enviorementInterface = match.AddComponent<EnviorementSetterInterface>();
        enviorementInterface.globalStateManager = globalStateManager;
        playerSpawnerInterface = match.AddComponent<PlayerSpawnerInterface>();
        // The rule interface raises gameEnd, which the listeners below route back to its OnGameEnd
        // and to the timer.
        gameRuleInterface.gameEnd = gameEnd;
        achievementListenerInterface.scoreSetter = scoreSetter;

        // Sixteen nicknames, as many as the arena has teams.
        NicknamesManager nicknames = match.AddComponent<NicknamesManager>();
        nicknames.data = Content.Asset<NicknamesData>("Nicknames");
        nicknames.data.names.AddRange(new[] { "Ash", "Brook", "Cliff", "Dune", "Ember", "Frost", "Gale", "Hollow",
            "Iris", "Jade", "Kestrel", "Lark", "Moss", "Nettle", "Onyx", "Pike" });

        elementLevels = Content.Asset<ElementsLevelData>("ElementLevels");
        foreach (StringVariable element in new[] { c.earth, c.fire, c.water, c.wind })
        {
            // Each element track uses thresholds 4, 8 and 12, far below the main track's 100 to
            // 500.
            elementLevels.levelDatas.Add(new LevelData { elementName = element, levelPoints = new List<int> { 4, 8, 12 } });
        }
        // Slash is built first because Weapon names its animation state after slash's skillName
        // and slashPack lists that same name asset.
        slash = Slash();
        slashPack = Content.Asset<ActiveSkillsPack>("SlashPack");
        slashPack.activeSkillNames.Add(slash.skillName);
        // Built after elementLevels, which its element level setter is given, and after slashPack.
        playerPrefab = PlayerPrefab();
        WeaponAttacher weaponAttacher = match.AddComponent<WeaponAttacher>();
        weaponAttacher.humanController = humanType;
        // The attacher's one weapon is the staff built by Weapon.
        weaponAttacher.weapons.Add(Weapon());

        dropPooler = match.AddComponent<DropPooler>();
        DropThrowerAttacher dropThrowerAttacher = match.AddComponent<DropThrowerAttacher>();


        PlayerTypeSelector typeSelector = match.AddComponent<PlayerTypeSelector>();
        // The type selector reads the main level from mainLevelSetter's current level.
        typeSelector.mainLevel = mainLevelSetter.currentLevel;

        // Game is the hub: every manager above is handed to it, while the type selector and the
        // achievement listener point back to it.
        game = match.AddComponent<Game>();
        typeSelector.gameModerator = game;
        achievementListenerInterface.game = game;
        game.gameRuleInterface = gameRuleInterface;
        game.enviorementSetterInterface = enviorementInterface;
        game.playerSpawnerInterface = playerSpawnerInterface;
        game.achievementListenerInterface = achievementListenerInterface;
        game.nicknameManager = nicknames;
        game.weaponAttacher = weaponAttacher;
        game.scoreSetter = scoreSetter;
        game.inventorySetter = inventorySetter;
        game.dropPooler = dropPooler;
        game.backPackInterface = backPack;
        game.playerTypeSelector = typeSelector;
        game.globalStateManager = globalStateManager;
        game.dropThrowerAttacher = dropThrowerAttacher;
        game.humanProfile = c.humanProfile;
        game.humanElementProfile = humanElementProfile;
        // The default AI behaviour begins in the Idle state.
        game.aiDefaultBehaviour = new AIBehaviour { aiState = AIState.Idle };
        game.gameStarted = matchStarted;
        game.cameraFocuserChanged = cameraFocuserChanged;
        game.gameBackgroundCreated = gameBackgroundCreated;
        game.humanType = humanType;
        game.botType = botType;
        game.serverType = Content.Text("Server");
        game.bodyType = c.bodyType;
        // The in-match backpack is a UI child of the game stage.
        game.backpackObje = Child(gameStage.gameObject, "MatchBackPack", typeof(RectTransform));

        // Arena: 16 teams of one player each; Mode makes the first team's player the human and the
        // other fifteen bots.
        GameMode arena = Mode("Solo_Arena", Content.Asset<GameRule_Arena>("ArenaRule"), 16, 1);
        // Index 0 matches Solo_Arena's place as the first mode in Content's list.
        arena.achievementListener = modeAchievementListeners[0];
        game.gameModes.Add(arena);
        // The arena's only level entry holds its player types under the GreaterEqual comparison.
        typeSelector.modeTypes.Add(new ModeTypes { modeName = arena.modeName, levelForTypes = new List<LevelForTypes> { new LevelForTypes { playerTypes = new List<PlayerTypes> { arena.playerTypes }, compareCondition = CompareCondition.GreaterEqual } } });

        TimerSetter timer = match.AddComponent<TimerSetter>();
        // The timer's text is a UI child of the game stage.
        timer.timerText = Child(gameStage.gameObject, "Timer", typeof(RectTransform)).AddComponent<TextMeshProUGUI>();

        Listen(openMode, game.OnGameModeSelected);
        Listen(setGame, game.SetGame);
        // setGame both sets up Game and switches the stage manager to the game stage.
        Listen(setGame, () => stageManager.Set(gameStage));
        Listen(timerStarted, timer.OnTimerStarted);
        Listen(skillObjeCreated, globalStateManager.ListenSkillObje);
        Listen(spawnPlayers, playerSpawnerInterface.OnSpawnSet);
        Listen(matchStarted, playerSpawnerInterface.OnGameStarted);
        Listen(timeIsUp, gameRuleInterface.TimeIsUp);
        Listen(playerDied, gameRuleInterface.PlayerDied);
        Listen(gameEnded, gameRuleInterface.GameEndedWithSituation);
        // gameEnd reaches both the rule interface and the timer.
        Listen(gameEnd, gameRuleInterface.OnGameEnd);
        Listen(gameEnd, timer.GameEnd);
        BuildLevels();
        BuildMovement();
        BuildEffects();
        BuildSkills();
        BuildWorld();
        BuildRules();
        BuildWearables();
        BuildBots();
    }

    /// <summary>A mode with its rule, its arena, and teams of one human and bots.</summary>
    private GameMode Mode(string name, GameRule rule, int teams, int playersPerTeam)
    {
        GameMode mode = Content.Asset<GameMode>(name);
        // Found by value among Content's mode names; List.Find returns null when no name matches,
        // leaving modeName empty.
        mode.modeName = content.modeNames.Find(m => m.value == name);
        mode.gameRule = rule;
        // Each mode's rule raises the shared gameEnded event and knows the TimeUp situation.
        rule.gameEnded = gameEnded;
        rule.gameEndedSituations.Add(Content.Text("TimeUp"));
        // On the rule's timer, players spawn at 0.5, the match starts at 1, and time runs out at
        // 180.
        rule.timerEvents.Add(new TimerEvents { time = 0.5f, gameEvent = spawnPlayers });
        rule.timerEvents.Add(new TimerEvents { time = 1f, gameEvent = matchStarted });
        rule.timerEvents.Add(new TimerEvents { time = 180f, gameEvent = timeIsUp });

        mode.playerTypes = Content.Asset<PlayerTypes>(name + "Players");
        mode.playerSpawner = Content.Asset<PlayerSpawner>(name + "Spawner");
        mode.playerSpawner.playerTypes = mode.playerTypes;
        // Team i chases scoreboard slot i, so the arena gets slots 0 to 15.
        mode.chasingTeamsOnScoreboard = new int[teams];
        for (int i = 0; i < teams; i++)
        {
            mode.chasingTeamsOnScoreboard[i] = i;
            TeamPlayerTypes team = new TeamPlayerTypes { players = new List<PlayerType>() };
            for (int j = 0; j < playersPerTeam; j++)
            {
                // Only the first player of the first team is human; with the arena's 16 teams of
                // one, that gives one human and 15 bots.
                team.players.Add(PlayerKind(i == 0 && j == 0 ? humanType : botType));
            }
            mode.playerTypes.teams.Add(team);
            // One spawn entry per team, holding the player prefab and a count of playersPerTeam.
            mode.playerSpawner.tssc.teamsSpawnSetCounts.Add(new TeamsSpawnSetCounts { playerObje = playerPrefab, spawnSetCounts = new List<int> { playersPerTeam } });
        }
        mode.enviorementSetter = Content.Asset<EnviorementSetter>(name + "Enviorement");
        mode.enviorementSetter.enviorementObject = Arena(name, teams);
        // Three level requirements, 10, 30 and 60, each a new FloatVariable from Number.
        mode.levelRequirements.AddRange(new[] { Number(10f), Number(30f), Number(60f) });
        mode.elementLevelRequirements = elementLevels;
        return mode;
    }

    /// <summary>
    /// Every kind, human or bot, gets the same slash pack, default skins, rookie title, empty pack
    /// and drop lists, and arenaFighter as its AI; only the controller differs.
    /// </summary>
    private PlayerType PlayerKind(StringVariable controller)
    {
        PlayerType kind = new PlayerType { controller = controller, race = playerRace, weapon = content.weaponType };
        kind.activeSkillPacks = new List<ActiveSkillsPack> { slashPack };
        kind.weaponSkins = new List<Skin> { content.weaponDefault };
        kind.bodySkins = new List<Skin> { content.bodyDefault };
        kind.titles = new List<Title> { content.rookie };
        kind.inventoryItemPacks = new List<InventoryItemPack>();
        kind.drops = new List<Dice_ItemDropData>();
        kind.dropCounts = new List<Dice_Int>();
        kind.ais = new List<AI> { arenaFighter };
        return kind;
    }

    /// <summary>The arena prefab: a background, the players' parent, and a spawn area for each team.</summary>
    private GameObject Arena(string name, int teams)
    {
        GameObject arena = new GameObject(name + "Arena");
        Engine.KeepOutsideScene(arena);
        ModeEnviorement enviorement = arena.AddComponent<ModeEnviorement>();
        enviorement.playerParent = Child(arena, "Players").transform;
        enviorement.modeBackground = Child(arena, "Background").transform;
        // The background spans the arena within its walls: the dead's free camera pans over it.
        enviorement.modeBackground.localScale = new Vector3(24f, 24f, 1f);
        for (int i = 0; i < teams; i++)
        {
            GameObject area = Child(arena, "SpawnArea" + i);
            // Spawn areas sit evenly on a circle of radius 8: with 16 teams each step is 22.5
            // degrees, so area 4 lands at about (0, 8).
            float angle = i * Mathf.PI * 2f / teams;
            area.transform.position = new Vector3((float)Math.Cos(angle) * 8f, (float)Math.Sin(angle) * 8f, 0f);
            // Each area is 2 by 2 and is the only place in its team's spawn pack, with rate 1.
            area.transform.localScale = new Vector3(2f, 2f, 1f);
            enviorement.teamSpawnPacks.Add(new SpawnPack { spawnPlaces = new List<SpawnPlace> { new SpawnPlace { place = area, spawnRate = 1f } } });
        }
        return arena;
    }

    private WeaponData Weapon()
    {
        WeaponData weapon = Content.Asset<WeaponData>("Staff");
        weapon.type = content.weaponType;
        // The animator starts in Idle, which loops.
        weapon.animator = new RuntimeAnimatorController { name = "StaffAnimator", defaultState = "Idle" };
        weapon.animator.states.Add(new AnimatorState { name = "Idle", loop = true });
        // A skill's animation, named after the skill: its object appears, then the player may act again.
        AnimatorState slashing = new AnimatorState { name = slash.skillName.value, length = 0.5f, next = "Idle" };
        // Within the 0.5-long state, OnSkillObjeCreate fires at 0.2 and OnAnimationEnd at 0.5, the
        // same moment the state passes to Idle.
        slashing.events.Add(new AnimationEvent { time = 0.2f, functionName = "OnSkillObjeCreate" });
        slashing.events.Add(new AnimationEvent { time = 0.5f, functionName = "OnAnimationEnd" });
        weapon.animator.states.Add(slashing);
        weapon.skills.Add(slash);
        GameObject staff = new GameObject("Staff");
        Engine.KeepOutsideScene(staff);
        BodyPart part = staff.AddComponent<BodyPart>();
        // The staff hangs on the hand part, whose part type partHand the player prefab's hand
        // carries.
        part.parent = partHand;
        part.type = content.weaponType;
        part.partType = Content.Text("StaffPart");
        staff.AddComponent<SpriteRenderer>();
        Staff held = staff.AddComponent<Staff>();
        held.weaponPartType = content.weaponType;
        held.partType = part.partType;
        held.essenceActivator = staff.AddComponent<StaffEssenceActivator>();
        foreach (StringVariable element in new[] { content.earth, content.fire, content.water, content.wind })
        {
            GameObject essence = Child(staff, element.value + "Essence");
            essence.SetActive(false);
            // Each essence child is stored by reflection in the activator's field named after the
            // element in lower case, such as fireEssence; an element without that public field
            // makes GetField return null, and SetValue then throws.
            typeof(StaffEssenceActivator).GetField(element.value.ToLower() + "Essence").SetValue(held.essenceActivator, essence);
        }
        // Wired last, so empty references can resolve to any component already on the staff.
        WirePrefab(staff);
        weapon.parts.Add(staff);
        return weapon;
    }

    /// <summary>
    /// The player prefab: the body with its parts, and every component the player's code reaches,
    /// their references to each other set as the prefab holds them.
    /// </summary>
    private GameObject PlayerPrefab()
    {
        GameObject prefab = new GameObject("Player");
        Engine.KeepOutsideScene(prefab);
        // The slash strike's collider checker looks for this Player tag.
        prefab.tag = "Player";
        Player player = prefab.AddComponent<Player>();
        prefab.AddComponent<Rigidbody2D>();
        prefab.AddComponent<CircleCollider2D>().radius = 0.5f;
        // Each listed type is added once to the root; WirePrefab later links their component
        // fields to one another.
        foreach (Type type in new[]
        {
            typeof(EffectSetter), typeof(HealthSetter), typeof(TakenDamageCalculator), typeof(GivenDamageCalculator),
            typeof(BaseHealthSetter), typeof(BaseAttackSetter), typeof(BaseSpeedSetter), typeof(DefenseSetter_Player),
            typeof(AttackRateSetter), typeof(DefenseRateSetter), typeof(SpeedRateSetter), typeof(RotationSpeedSetter),
            typeof(CriticChanceSetter), typeof(CriticDamageSetter), typeof(DodgeSetter), typeof(HealthStealSetter),
            typeof(HealthRegenSetter), typeof(HealRateSetter), typeof(ArmorPenetrationSetter), typeof(TrueDamageSetter),
            typeof(GivenDamageRateSetter), typeof(TakenDamageRateSetter), typeof(TakenCriticalDamageSetter),
            typeof(DamageReflectorSetter), typeof(TypeBasedEffectSetter), typeof(HealthBasedEffectSetter),
            typeof(ChanceBasedEffectSetter), typeof(EventBasedEffectSetter), typeof(GlobalEffectSetter), typeof(PoisonSetter),
            typeof(StunSetter), typeof(TossingSetter), typeof(MoveAbilitySetter), typeof(AttackAbilitySetter),
            typeof(EffectRunnerPooler),
            typeof(SkillController), typeof(SkillExtraEffectSetter), typeof(PlayerRespawnEffectFirer), typeof(BackPack),
            typeof(PlayerLevelSetter), typeof(ElementLevelSetter_SingleChase), typeof(PlayerProfileSetter),
            typeof(BodyPartAttacher), typeof(WearableEffector), typeof(TitleAttacher), typeof(PlayerStateSetter),
            typeof(ShadeSetter), typeof(ElementLevelUI), typeof(ElementLevelUpStatSetter), typeof(LevelUpStatSetter),
            typeof(LevelUpTextSetter)
        })
        {
            prefab.AddComponent(type);
        }

        // The hierarchy is Player, then PlayerObje, then Body, with Hand and SkillPosition under
        // Body.
        GameObject playerObje = Child(prefab, "PlayerObje");
        GameObject bodyObje = Child(playerObje, "Body");
        BodyPart bodyPart = bodyObje.AddComponent<BodyPart>();
        bodyPart.type = content.bodyType;
        bodyPart.partType = partBody;
        bodyObje.AddComponent<SpriteRenderer>();
        GameObject hand = Child(bodyObje, "Hand");
        BodyPart handPart = hand.AddComponent<BodyPart>();
        handPart.type = content.bodyType;
        handPart.partType = partHand;
        player.playerObje = playerObje.transform;
        player.body = bodyObje.transform;
        // Body serves as both the body and the rotating body.
        player.bodyWithRotation = bodyObje.transform;
        player.hand = hand.transform;
        player.skillPosition = Child(bodyObje, "SkillPosition").transform;
        player.animator = prefab.AddComponent<Animator>();
        // Each player's skill holder template, with its own setter and pool.
        player.skillPrefab = SkillHolder();
        player.onPlayerDie = playerDied;
        player.rotationSpeed = 10f;
        // These components exist because the loop above added them; each gets a child object or
        // value that the reflection pass cannot create.
        prefab.GetComponent<PlayerProfileSetter>().playerName = Child(prefab, "Name").AddComponent<TextMeshPro>();
        prefab.GetComponent<PlayerProfileSetter>().botType = botType;
        prefab.GetComponent<TitleAttacher>().titleParent = Child(prefab, "TitleParent").transform;
        prefab.GetComponent<PlayerStateSetter>().stateData = new StateData();
        prefab.GetComponent<ShadeSetter>().playerBody = bodyObje.transform;
        prefab.GetComponent<ElementLevelUI>().elementColor = Child(prefab, "Element").AddComponent<SpriteRenderer>();
        prefab.GetComponent<ElementLevelUI>().textMesh = Child(prefab, "ElementLevel").AddComponent<TextMeshPro>();
        prefab.GetComponent<ElementLevelSetter_SingleChase>().data = elementLevels;
        prefab.GetComponent<LevelUpTextSetter>().textMesh = Child(prefab, "Level").AddComponent<TextMeshPro>();
        // The taken-damage calculator's threshold is set to 2.
        prefab.GetComponent<TakenDamageCalculator>().threshholdValue = 2f;
        prefab.GetComponent<PlayerRespawnEffectFirer>().respawnEffect = Content.Asset<EffectPack>("RespawnEffect");
        PlayerEffects(prefab);

        // Wiring runs after every child and component exists, so every component field can find
        // its match.
        WirePrefab(prefab);
        return prefab;
    }

    /// <summary>A skill that strikes the first enemy in front of its user.</summary>
    private Skill Slash()
    {
        Skill skill = Content.Asset<Skill>("Slash");
        skill.skillName = Content.Text("Slash");
        skill.skillElementType = content.fire;
        skill.cooldown = 1f;
        skill.usageType = SkillUsageType.CreateObjeInTarget;
        skill.skillLocator = SkillLocator.Free;
        // The strike appears one unit along the offset and lives for 0.3, with a 0.8-radius
        // trigger.
        skill.prefabPositionOffset = new Vector3(1f, 0f, 0f);
        skill.poolerObjectCount = 2;
        skill.activateWeapon.Add(content.weaponType);

        GameObject strike = new GameObject("SlashObje");
        Engine.KeepOutsideScene(strike);
        SkillObjeController controller = strike.AddComponent<SkillObjeController>();
        controller.liveTime = 0.3f;
        controller.skillObje = strike.transform;
        strike.AddComponent<CircleCollider2D>().isTrigger = true;
        strike.GetComponent<CircleCollider2D>().radius = 0.8f;
        ColliderChecker checker = strike.AddComponent<ColliderChecker>();
        // Only objects tagged Player or TargetBuild are checked.
        checker.tags.AddRange(new[] { "Player", "TargetBuild" });
        OnCollideEffector effector = strike.AddComponent<OnCollideEffector>();
        effector.colliderCheckers.Add(checker);
        effector.effectorType = EffectorType.ForEnemies;
        effector.damageLimitCount = 1;
        effector.dontEffectIfEffected = true;
        Damager damager = Content.Asset<Damager>("SlashDamage");
        damager.damage = 1f;
        damager.instantEffect = true;
        // Pack wraps the damager in a one-effect sequence named SlashDamagePack.
        effector.data = Pack(damager);
        strike.AddComponent<SkillObjePointer>();
        WirePrefab(strike);
        skill.skillPrefab = strike;
        skill.rangePrefab = SkillRange("SlashRange", 1.5f);
        return skill;
    }

    /// <summary>The object a player holds for each of its skills: the skill's setter and its objects' pool.</summary>
    private GameObject SkillHolder()
    {
        GameObject holder = new GameObject("SkillHolder");
        Engine.KeepOutsideScene(holder);
        SkillSetter setter = holder.AddComponent<SkillSetter>();
        setter.pooler = holder.AddComponent<SkillObjePooler>();
        // Every pool built from this holder raises the shared skillObjeCreated event.
        setter.pooler.onSkillObjeCreated = skillObjeCreated;
        WirePrefab(holder);
        return holder;
    }

    public static EffectPack Pack(params Effect[] effects)
    {
        // The pack takes its first effect's name plus Pack, or EmptyPack when no effects are
        // given; all effects go into one sequence in the given order.
        EffectPack pack = Content.Asset<EffectPack>(effects.Length > 0 ? effects[0].name + "Pack" : "EmptyPack");
        EffectSequence sequence = new EffectSequence { effects = new List<Effect>(effects) };
        pack.sequences.Add(sequence);
        return pack;
    }

    /// <summary>
    /// Defaults by field name for WirePrefab; a FloatVariable or IntVariable field not listed gets
    /// zero, and an IntVariable takes the value cast to int, so 1.5 would become 1.
    /// </summary>
    private static readonly Dictionary<string, float> statDefaults = new Dictionary<string, float>
    {
        { "defaultMaxHealth", 100f }, { "defaultHealth", 100f }, { "defaultAttack", 10f }, { "defaultSpeed", 3f },
        { "defaultDefense", 10f },
        { "defaultAttackRate", 1f }, { "defaultDefenseRate", 1f }, { "defaultSpeedRate", 1f }, { "defaultHealRate", 1f },
        { "defaultRotationSpeed", 10f }, { "maxRotationSpeed", 20f }, { "defaultCriticalDamage", 1.5f },
        { "defaultCriticChance", 0.1f }, { "maxCooldown", 0.5f }, { "piecePoint", 1f }, { "killPoint", 10f },
        { "lodePoint", 5f }, { "sameElementCoef", 2f }, { "minSize", 1f }, { "midSize", 2f }, { "maxSize", 3f },
        { "killElementPoint", 5f }, { "maxSlotCount", 2f }, { "maxInventoryItemCount", 5f }, { "increaseAmount", 0.1f }
    };

    /// <summary>
    /// Sets what the prefab asset holds: every empty reference to a component of the prefab, and
    /// every empty stat variable to its default (zero where none is listed).
    /// </summary>
    private void WirePrefab(GameObject prefab)
    {
        Content c = content;
        // Maps field names to shared name assets: a StringVariable field called fire or
        // fireElement gets Content's fire.
        Dictionary<string, StringVariable> names = new Dictionary<string, StringVariable>
        {
            { "earth", c.earth }, { "fire", c.fire }, { "water", c.water }, { "wind", c.wind },
            { "earthElement", c.earth }, { "fireElement", c.fire }, { "waterElement", c.water }, { "windElement", c.wind },
            { "normal", Content.Text("Normal") }, { "botType", botType }, { "humanType", humanType }
        };
        // true includes inactive children, so the hidden essence objects on the staff are reached.
        Component[] all = prefab.GetComponentsInChildren<Component>(true);
        foreach (Component component in all)
        {
            // Walks up the type chain but stops at Unity's own assembly, so only fields declared
            // in the game's own types are touched.
            for (Type t = component.GetType(); t != null && t.Assembly != typeof(Component).Assembly; t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    // Fields that already hold a Unity object are left alone, so values set before
                    // wiring win; Unity's overloaded comparison also treats a destroyed object as
                    // empty here.
                    if (field.GetValue(component) as UnityEngine.Object != null) continue;
                    if (typeof(Component).IsAssignableFrom(field.FieldType))
                    {
                        // Picks the first matching component anywhere in the prefab other than
                        // itself, for example a HealthSetter field on the root gets the root's
                        // HealthSetter; with several matches, the order of GetComponentsInChildren
                        // decides.
                        Component target = Array.Find(all, other => field.FieldType.IsInstanceOfType(other) && other != component);
                        if (target != null) field.SetValue(component, target);
                    }
                    else if (field.FieldType == typeof(StringVariable) && names.ContainsKey(field.Name))
                    {
                        field.SetValue(component, names[field.Name]);
                    }
                    else if (field.FieldType == typeof(Sprite))
                    {
                        // Each empty Sprite field gets a new sprite named after the field.
                        field.SetValue(component, new Sprite { name = field.Name });
                    }
                    else if (field.FieldType == typeof(FloatVariable) || field.FieldType == typeof(IntVariable))
                    {
                        // TryGetValue leaves value at 0 when the field's name is not listed.
                        statDefaults.TryGetValue(field.Name, out float value);
                        field.SetValue(component, field.FieldType == typeof(FloatVariable) ? (object)Number(value) : Whole((int)value));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Names the asset after the value's text, so Number(10f) is named 10; value and defaultValue
    /// are equal.
    /// </summary>
    public static FloatVariable Number(float value)
    {
        FloatVariable variable = Content.Asset<FloatVariable>(value.ToString());
        variable.value = value;
        variable.defaultValue = value;
        return variable;
    }

    /// <summary>
    /// Sets only value; unlike Number, no default is stored.
    /// </summary>
    public static IntVariable Whole(int value)
    {
        IntVariable variable = Content.Asset<IntVariable>(value.ToString());
        variable.value = value;
        return variable;
    }
}
