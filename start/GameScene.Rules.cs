using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Each mode's rule and how its match ends: the situation a rule ends the game with, the live
/// scoreboard and the end table with each rank's reward, the rewards given, and the way back to
/// the menu (players despawned, the arena destroyed, the menu stage set).
/// </summary>
public partial class GameScene
{
    public ActiveTableSetter activeTableSetter;
    public GameEndScoreboardPositioner scoreboardPositioner;
    public GameObject scoreboard, scoreColumn, rewardColumn, gameEndPanel;
    public EnemyCounter enemyCounter;
    public StringVariable rankField, nameField, killField, scoreField, lifeField;
    public GameMode ioMode, miningMode, hrsMode, iohrMode, testMode;

    public readonly GameEvent backToMenu = Event("BackToMenu"), enemyDied = Event("EnemyDied"),
        activateEnemyCounter = Event("ActivateEnemyCounter"), enemiesZeroed = Event("EnemiesZeroed");
    public readonly GameEvent_Player respawnPlayer = Content.Asset<GameEvent_Player>("RespawnPlayerAfterThreeSeconds"),
        respawnAtOnce = Content.Asset<GameEvent_Player>("RespawnPlayer"),
        addToRespawnQueue = Content.Asset<GameEvent_Player>("AddPlayerToRespawnQueue"),
        fountainSpawnPlayer = Content.Asset<GameEvent_Player>("FountainSpawnPlayer");
    public readonly GameEvent_IntVariable endGameWithDelay = Content.Asset<GameEvent_IntVariable>("EndGameWithDelay"),
        setEnemyCounter = Content.Asset<GameEvent_IntVariable>("SetEnemyCounter");

    private void BuildRules()
    {
        BuildScoreboard();
        BuildModeRules();
        BuildGameEnd();
    }

    /// <summary>
    /// The live board: ScoreSetter keeps a score per player and fills the active mode's table,
    /// chosen by ActiveTableSetter; each player carries a health bar.
    /// </summary>
    private void BuildScoreboard()
    {
        GameObject match = game.gameObject;
        scoreSetter.boosterManager = boosterManager;
        scoreSetter.rankScoresHolder = rankScoresHolder;
        scoreSetter.normalScoreColor = Color.white;
        scoreSetter.playerScoreColor = Color.yellow;
        scoreSetter.pieceScore = Whole(1);
        scoreSetter.killScore = Whole(10);
        scoreSetter.lodeScore = Whole(5);
        scoreSetter.rankField = rankField = Content.Text("Rank");
        scoreSetter.nameField = nameField = Content.Text("Name");
        scoreSetter.killField = killField = Content.Text("Kills");
        scoreSetter.scoreField = scoreField = Content.Text("Score");
        scoreSetter.remainLife = lifeField = Content.Text("Lives");

        scoreboard = Child(gameStage.gameObject, "Scoreboard", typeof(RectTransform));
        scoreColumn = Child(scoreboard, "ScoreColumn", typeof(RectTransform));
        ((RectTransform)scoreColumn.transform).sizeDelta = new Vector2(400f, 300f);
        rewardColumn = Child(scoreboard, "RewardColumn", typeof(RectTransform));
        ((RectTransform)rewardColumn.transform).anchoredPosition = new Vector2(300f, 0f);
        ((RectTransform)rewardColumn.transform).sizeDelta = new Vector2(200f, 300f);
        scoreboardPositioner = scoreboard.AddComponent<GameEndScoreboardPositioner>();
        scoreboardPositioner.parent = (RectTransform)scoreboard.transform;
        scoreboardPositioner.transforms.Add((RectTransform)scoreColumn.transform);
        scoreboardPositioner.transforms.Add((RectTransform)rewardColumn.transform);

        activeTableSetter = match.AddComponent<ActiveTableSetter>();
        activeTableSetter.scoreSetter = scoreSetter;
        Listen(openMode, activeTableSetter.OnGameModeSelected);
        Listen(setGame, () => scoreSetter.OnScoreTableActivity(true));
        Listen(setGame, scoreSetter.InitializeScoreTable);
        Listen(cameraFocuserChanged, scoreSetter.CameraFocusChanged);
        Listen(matchStarted, scoreSetter.GameStarted);
        Listen(playerDied, scoreSetter.OnPlayerDie);

        // The health bar over each player, scaled by its health.
        HealthUISetter healthBar = playerPrefab.AddComponent<HealthUISetter>();
        healthBar.healthSetter = playerPrefab.GetComponent<HealthSetter>();
        healthBar.defaultMaxHealth = healthBar.healthSetter.defaultMaxHealth;
        healthBar.imageTransform = Child(playerPrefab, "HealthBar", typeof(SpriteRenderer)).transform;

    }

    /// <summary>
    /// The modes besides the arena, each with its rule, and the arena rule's own events. Every
    /// mode's first situation is time up unless its rule names a win and a loss.
    /// </summary>
    private void BuildModeRules()
    {
        Content c = content;
        GameMode arena = game.gameModes[0];
        GameRule_Arena arenaRule = (GameRule_Arena)arena.gameRule;
        arenaRule.humanType = humanType;
        arenaRule.endGameEndWithDelay = endGameWithDelay;
        arenaRule.delayTime = Whole(3);
        Listen(endGameWithDelay, gameRuleInterface.EndGameWithDelay);
        ModeTable(arena, scoreField, rankField, nameField, killField, scoreField);
        arena.rewards.Add(Rewards(arena, arenaRule.gameEndedSituations[0], 100, 60, 30, 10));

        // IO and mining: kills are counted and the dead come back after a while, until time is up;
        // IO's players eat pieces, mining's break lodes.
        GameRule_IO ioRule = Content.Asset<GameRule_IO>("IORule");
        ioRule.onRespawnPlayerAfterThreeSeconds = respawnPlayer;
        ioMode = AddMode(Mode("Solo_IO", ioRule, 4, 1), 1);
        ModeWorld(ioMode, 10, 0, 0);
        ModeTable(ioMode, scoreField, rankField, nameField, killField, scoreField);
        ioMode.rewards.Add(Rewards(ioMode, ioRule.gameEndedSituations[0], 120, 80, 40, 20));

        GameRule_Mining miningRule = Content.Asset<GameRule_Mining>("MiningRule");
        miningRule.respawnPlayerAfterThreeSeconds = respawnPlayer;
        miningMode = AddMode(Mode("Solo_Mining", miningRule, 4, 1), 2);
        ModeWorld(miningMode, 0, 4, 0);
        ModeTable(miningMode, scoreField, rankField, nameField, scoreField);
        miningMode.rewards.Add(Rewards(miningMode, miningRule.gameEndedSituations[0], 120, 80, 40, 20));
        Listen(respawnPlayer, playerSpawnerInterface.SpawnPlayerAfterThreeSeconds);

        BuildBossRule();
        BuildInvasionRule();

        // The developer's test mode, reached from the admin console only: the dead come back at
        // once and time up goes straight back to the menu.
        GameRule_Test testRule = Content.Asset<GameRule_Test>("TestRule");
        testRule.backDirectlyToMenu = backToMenu;
        testRule.onPlayerRespawn = respawnAtOnce;
        StringVariable testName = Content.Text("Dev_Test");
        admin.modeNames = new List<StringVariable>(c.modeNames) { testName };
        testMode = Mode("Dev_Test", testRule, 2, 1);
        testMode.modeName = testName;
        testRule.timerEvents[2].time = 20f;
        testMode.achievementListener = Content.Asset<AchievementListener>("DevTestAchievements");
        testMode.achievementListener.conditionOccured = achievementConditionOccured;
        AddMode(testMode, -1);
        ModeTable(testMode, scoreField, rankField, nameField, killField, scoreField);
        Listen(respawnAtOnce, playerSpawnerInterface.SpawnPlayer);
    }

    /// <summary>
    /// The boss mode: five of the player's side with two lives each against the boss, pieces in
    /// the middle to grow on. The boss's death wins and lifts the level embargo; all five out of
    /// lives, or time up, loses.
    /// </summary>
    private void BuildBossRule()
    {
        Content c = content;
        GameRule_Boss_HRS rule = Content.Asset<GameRule_Boss_HRS>("BossRule");
        rule.respawnPlayerAfterThreeSeconds = respawnPlayer;
        rule.canPassLevel = canPassLevel;
        rule.bossName = Content.Text(c.embargos.levelEmbargo[0].eventName);
        hrsMode = AddMode(Mode("Boss_HRS", rule, 2, 1), 3);
        ModeWorld(hrsMode, 6, 0, 0);
        Situations(rule, "BossDefeated", "AllLivesLost");
        ((AchievementListener_HRS)hrsMode.achievementListener).win = rule.gameEndedSituations[0];

        for (int i = 0; i < 4; i++)
        {
            hrsMode.playerTypes.teams[0].players.Add(PlayerKind(botType));
        }
        hrsMode.playerSpawner.tssc.teamsSpawnSetCounts[0].spawnSetCounts[0] = 5;
        PlayerType boss = hrsMode.playerTypes.teams[1].players[0];
        boss.useMobName = true;
        boss.mobName = Content.Text("Hybrid Rebel Captain");

        rule.playerLifes = Content.Asset<TeamPlayerLifes>("BossLives");
        rule.playerLifes.teamLifes = new[] { 2, 1 };
        hrsMode.playerLifes = rule.playerLifes;
        hrsMode.playerSpawner.playersHasLife = true;
        hrsMode.playerSpawner.teamPlayerLifes = rule.playerLifes;

        ModeTable(hrsMode, killField, rankField, nameField, killField, lifeField);
        hrsMode.rewards.Add(Rewards(hrsMode, rule.gameEndedSituations[0], 300, 200, 150, 100, 50, 50));
        hrsMode.rewards.Add(Rewards(hrsMode, rule.gameEndedSituations[1], 20, 10, 10, 10, 10, 10));
    }

    /// <summary>
    /// The invasion: two against two enemies, with pieces, gold and the side's power source in the
    /// arena. Both enemies dead wins; the power source destroyed, the whole side dead at once, or
    /// time up loses. The dead wait in the healing fountain's queue until it has the energy to
    /// spawn them.
    /// </summary>
    private void BuildInvasionRule()
    {
        GameRule_InvasionOfHybridRebels rule = Content.Asset<GameRule_InvasionOfHybridRebels>("InvasionRule");
        rule.addPlayerToRespawnQueue = addToRespawnQueue;
        rule.decreaseCounter = enemyDied;
        rule.activateCounter = activateEnemyCounter;
        rule.setCounter = setEnemyCounter;
        rule.totalEnemyCount = Whole(2);
        rule.totalPlayerCount = 2;
        iohrMode = AddMode(Mode("Team_IOHR", rule, 2, 2), 4);
        ModeWorld(iohrMode, 6, 0, 2);
        Situations(rule, "EnemiesDefeated", "Defeated");
        ModeTable(iohrMode, scoreField, rankField, nameField, killField, scoreField);
        iohrMode.rewards.Add(Rewards(iohrMode, rule.gameEndedSituations[0], 150, 100, 50, 25));
        iohrMode.rewards.Add(Rewards(iohrMode, rule.gameEndedSituations[1], 20, 10, 5, 5));

        GameObject counter = Child(gameStage.gameObject, "EnemyCounter", typeof(RectTransform));
        counter.SetActive(false);
        enemyCounter = counter.AddComponent<EnemyCounter>();
        enemyCounter.counter = Label(counter, "EnemiesLeft", "");
        enemyCounter.onCountZeroed = enemiesZeroed;
        Listen(activateEnemyCounter, () => counter.SetActive(true));
        Listen(setEnemyCounter, enemyCounter.SetEnemyCounter);
        Listen(enemyDied, enemyCounter.DecreaseCounter);
        Listen(fountainSpawnPlayer, playerSpawnerInterface.SpawnPlayer);
        Listen(fountainSpawnPlayer, gameRuleInterface.OnPlayerRespawn);
        Listen(backToMenu, () => counter.SetActive(false));

        // The fountain, its energy bar and its queue are the arena's own, and so are their listeners.
        GameObject arena = iohrMode.enviorementSetter.enviorementObject;
        GameObject fountainObje = Child(arena, "HealingFountain");
        fountainObje.transform.position = new Vector3(6f, 0f, 0f);
        HealingFountain fountain = fountainObje.AddComponent<HealingFountain>();
        fountain.spawnPlayer = fountainSpawnPlayer;
        fountain.necessaryEnergyToSpawn = 50f;
        fountain.maxEnergy = 100f;
        fountain.energyFillingSpeed = 10f;
        HealingFountainUI energyBar = fountainObje.AddComponent<HealingFountainUI>();
        energyBar.fountain = fountain;
        energyBar.default_maxEnergy = Number(100f);
        energyBar.maxEnergy = 100f;
        energyBar.imageTransform = Child(fountainObje, "FountainEnergy", typeof(SpriteRenderer)).transform;
        HealingFountain_QueueUI queue = fountainObje.AddComponent<HealingFountain_QueueUI>();
        for (int i = 1; i <= 2; i++)
        {
            queue.queueTexts.Add(Child(fountainObje, "Queued" + i).AddComponent<TextMeshPro>());
        }
        ArenaListener(fountainObje, addToRespawnQueue, queue.OnPlayerDie);
        ArenaListener(fountainObje, addToRespawnQueue, fountain.AddPlayerToQueue);
        ArenaListener(fountainObje, fountainSpawnPlayer, queue.OnPlayerRespawn);

        // The side's power source, laid with the world just inside the side's half, where the
        // invaders see it from where they come in.
        GameObject sourceArea = Child(arena, "PowerSourceArea");
        sourceArea.transform.position = new Vector3(0.5f, 0f, 0f);
        arena.GetComponent<ModeEnviorement>().enviorementSpawnPacks.Add(new GameObjectSpawnPack
        {
            packName = Content.Text("PowerSource"), enviorementObjeType = EnviorementObjeType.Build, obje = powerSourcePrefab,
            parentObje = Child(arena, "PowerSources"), spawnPack = new SpawnPack { spawnPlaces = new List<SpawnPlace> { new SpawnPlace { place = sourceArea, spawnRate = 1f } } },
            spawnSetCounts = new List<int> { 1 }
        });
        powerSourcePrefab.GetComponent<PowerSource>().gameLostSituation = rule.gameEndedSituations[1];
    }

    /// <summary>
    /// The end: the rule's situation shows with the end table and each rank's reward; the way
    /// back gives the player's reward, then despawns the players, destroys the arena and sets the
    /// menu stage.
    /// </summary>
    private void BuildGameEnd()
    {
        gameEndPanel = Child(gameStage.gameObject, "GameEndPanel", typeof(RectTransform));
        gameEndPanel.SetActive(false);
        TextMeshProUGUI result = Label(gameEndPanel, "Result", "");
        Button back = Child(gameEndPanel, "BackToMenu", typeof(RectTransform)).AddComponent<Button>();

        // The reward part must be active before ScoreSetter reads its texts.
        Listen(gameEnded, situation => result.text = situation.value);
        Listen(gameEnded, situation => scoreSetter.OnRewardTableActivity(true));
        Listen(gameEnded, scoreSetter.GameEndedWithSituation);
        Listen(gameEnded, achievementListenerInterface.GameEndedWithSituation);

        Listen(gameEnd, scoreSetter.OnGameEnd);
        Listen(gameEnd, achievementListenerInterface.OnGameEnd);
        Listen(gameEnd, modeDoubleRewardAllower.OnGameEnd);
        Listen(gameEnd, scoreboardPositioner.OnSetPosition);
        Listen(gameEnd, () => gameEndPanel.SetActive(true));

        // The reward and what the match kept come once the menu is back, as its inventory shows them.
        back.onClick.AddPersistentListener((UnityAction)scoreboardPositioner.OnPutOldPosition);
        back.onClick.AddPersistentListener((UnityAction)checkAchievements.Raise);
        back.onClick.AddPersistentListener((UnityAction)backToMenu.Raise);
        back.onClick.AddPersistentListener((UnityAction)scoreSetter.GivePlayerRewards);
        back.onClick.AddPersistentListener((UnityAction)inGameCountables.OnGameEnd);
        back.onClick.AddPersistentListener((UnityAction)boosterManager.DecreaseBoosterCount);

        Listen(backToMenu, scoreSetter.OnGameEnd);
        Listen(backToMenu, () => gameEndPanel.SetActive(false));
        Listen(backToMenu, () => scoreSetter.OnRewardTableActivity(false));
        Listen(backToMenu, () => scoreSetter.OnScoreTableActivity(false));
        Listen(backToMenu, globalStateManager.OnGameEnd);
        Listen(backToMenu, playerSpawnerInterface.DespawnPlayers);
        Listen(backToMenu, enviorementInterface.DestroyEnviorements);
        Listen(backToMenu, () => stageManager.Set(menuStage));
    }

    /// <summary>Joins a mode to the game and its players to the type selector.</summary>
    private GameMode AddMode(GameMode mode, int achievementListener)
    {
        if (achievementListener >= 0) mode.achievementListener = modeAchievementListeners[achievementListener];
        game.gameModes.Add(mode);
        game.playerTypeSelector.modeTypes.Add(new ModeTypes { modeName = mode.modeName, levelForTypes = new List<LevelForTypes> { new LevelForTypes { playerTypes = new List<PlayerTypes> { mode.playerTypes }, compareCondition = CompareCondition.GreaterEqual } } });
        return mode;
    }

    /// <summary>A rule that ends with a win (first) or a loss (second), time up being a loss.</summary>
    private static void Situations(GameRule rule, string win, string loss)
    {
        rule.gameEndedSituations.Clear();
        rule.gameEndedSituations.Add(Content.Text(win));
        rule.gameEndedSituations.Add(Content.Text(loss));
    }

    /// <summary>
    /// A mode's score table (a header, then six rows of the fields, the last kept for the player
    /// when out of the top five) and its reward part (a header and six rank rewards).
    /// </summary>
    private void ModeTable(GameMode mode, StringVariable orderBy, params StringVariable[] fields)
    {
        string name = mode.modeName.value;
        GameObject tableObje = Child(scoreColumn, name + "Scores", typeof(RectTransform));
        tableObje.SetActive(false);
        ScoreTable table = tableObje.AddComponent<ScoreTable>();
        table.orderByCondition = orderBy;
        table.activeFields.AddRange(fields);
        foreach (StringVariable field in fields)
        {
            Label(tableObje, field.value + "Header", field.value);
        }
        for (int row = 1; row <= 6; row++)
        {
            foreach (StringVariable field in fields)
            {
                Label(tableObje, field.value + row, "");
            }
        }
        GameObject rewards = Child(rewardColumn, name + "Rewards", typeof(RectTransform));
        rewards.SetActive(false);
        Label(rewards, "RewardsHeader", "Rewards");
        for (int row = 1; row <= 6; row++)
        {
            Label(rewards, "Reward" + row, "");
        }
        activeTableSetter.modeTableList.Add(new ModeScoreTable { modeName = mode.modeName, scoreTable = table, rewardPartObje = rewards });
    }

    /// <summary>Gold for each rank when the game ends with the situation; the first also gains experience.</summary>
    private RewardType Rewards(GameMode mode, StringVariable situation, params int[] goldByRank)
    {
        RewardsData data = Content.Asset<RewardsData>(mode.modeName.value + situation.value + "Rewards");
        for (int i = 0; i < goldByRank.Length; i++)
        {
            InnerRewardData rank = new InnerRewardData { rewards = new List<Countable> { Reward("Gold", content.gold, goldByRank[i]) } };
            if (i == 0) rank.rewards.Add(Reward("Experience", content.experience, 50));
            data.data.Add(rank);
        }
        return new RewardType { endSituation = situation, rewards = data };
    }

    /// <summary>A listener kept in the arena prefab, answering for the arena's own objects.</summary>
    private static void ArenaListener(GameObject holder, GameEvent_Player gameEvent, UnityAction<Player> response)
    {
        GameEventListener_Player listener = holder.AddComponent<GameEventListener_Player>();
        listener.Event = gameEvent;
        listener.Response.AddPersistentListener(response);
    }
}
