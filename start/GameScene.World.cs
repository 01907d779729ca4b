using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The match's world: pieces, lodes and loot the arena spawns and respawns, the walls that close
/// in, the drop pool and the bots' drop throwers, and the match backpack with its slots.
/// </summary>
public partial class GameScene
{
    public GameObject piecePrefab, lodePrefab, dropPrefab, dropThrowerPrefab, powerSourcePrefab, slotPrefab;
    public StringVariable piecesPack, lodesPack, lootPack;
    public BackPackUI backPackUI;
    public SlotActivator slotActivator;
    public InGameCountableHolder inGameCountables;
    public Countable chestEssence;
    public DropData potionDrop, goldDrop, chestDrop;

    public readonly GameEvent_GameObject pieceReadyToSpawn = Content.Asset<GameEvent_GameObject>("PieceReadyToSpawn"),
        spawnLodeAfter15Seconds = Content.Asset<GameEvent_GameObject>("SpawnLodeAfter15Seconds"),
        dropPoolerPointer = Content.Asset<GameEvent_GameObject>("DropPoolerPointer");
    public readonly GameEvent_Drop dropCollected = Content.Asset<GameEvent_Drop>("DropCollected");
    public readonly GameEvent_Countable inGameCountableGained = Content.Asset<GameEvent_Countable>("InGameCountableGained");
    public readonly GameEvent spawnEnviorement = Event("SpawnEnviorement"), wallsClose = Event("WallsClose"),
        wallsStop = Event("WallsStop"), showBackPack = Event("ShowBackPack"), closeBackPack = Event("CloseBackPack"),
        chestOpened = Event("ChestOpened");

    private void BuildWorld()
    {
        Content c = content;
        GameObject world = Child(managers, "World");
        piecesPack = Content.Text("Pieces");
        lodesPack = Content.Text("Lodes");
        lootPack = Content.Text("Loot");

        // The drops: a potion the bots carry, gold lying in the arena, and a chest of essence that
        // lodes give, kept by the match until its end.
        potionDrop = Loot(c.potionItem, 1, DropLoseCondition.DropOnDie);
        potionDrop.removable = true;
        goldDrop = Loot(c.goldItem, 5, DropLoseCondition.RemoveOnDie);
        chestDrop = Loot(Content.Item(Content.Text("Chest"), InventoryItemType.InstantEventFirer, false), 1, DropLoseCondition.RemoveOnUsage);
        chestDrop.dropItem.onConsumeEvent = chestOpened;
        chestEssence = Content.Item(c.essence, InventoryItemType.Countable, true);
        chestEssence.count = 10;

        // The scores a piece and a lode give on the scoreboard.
        scoreSetter.pieceScore = Whole(1);
        scoreSetter.lodeScore = Whole(5);
        globalStateManager.goldDropType = c.gold;
        globalStateManager.whiteColor = c.plainColor;
        dropPrefab = DropPrefab();
        dropPooler.dropObje = dropPrefab;
        dropPooler.dropPoolerPointer = dropPoolerPointer;
        dropPooler.globalStateManager = globalStateManager;
        dropThrowerPrefab = DropThrowerPrefab();
        game.dropThrowerAttacher.dropThrowerObje = dropThrowerPrefab;
        PointerListener(playerPrefab, playerPrefab.GetComponent<BackPack>().OnDropPoolerPoint);

        piecePrefab = PiecePrefab();
        lodePrefab = BuildPrefab<Lode>("Lode", 4, 3f);
        Lode lode = lodePrefab.GetComponent<Lode>();
        lode.spawnLodeAfter15Seconds = spawnLodeAfter15Seconds;
        lode.drops.Add(new ItemDropData { rate = 1, dropData = chestDrop });
        lode.mineCounts.Add(new Dice_Int { count = 1, rate = 1f });
        PointerListener(lodePrefab, lode.OnDropPoolerPoint);
        powerSourcePrefab = BuildPrefab<PowerSource>("PowerSource", 0, 10f);
        powerSourcePrefab.GetComponent<PowerSource>().onGameEndedWithSituation = gameEnded;

        GameMode arena = game.gameModes.Find(m => m.modeName.value == "Solo_Arena");
        ArenaWorld(arena);

        inGameCountables = world.AddComponent<InGameCountableHolder>();
        inGameCountables.addCountableToInventory = inGameCountableGained;
        BuildMatchBackPack();

        Listen(setGame, dropPooler.DisableAll);
        // Every pack of the mode's world, and each of its drop packs, is laid at once.
        Listen(spawnEnviorement, () => enviorementInterface.modeEnviorement.enviorementSpawnPacks.ForEach(pack => enviorementInterface.SpawnEnviorementSet(pack.packName)));
        Listen(spawnEnviorement, () => enviorementInterface.modeEnviorement.enviorementDropPacks.ForEach(pack => enviorementInterface.SpawnEnviorementSet(pack.packName)));
        Listen(matchStarted, dropPooler.Point);
        Listen(pieceReadyToSpawn, enviorementInterface.SpawnEnviorementObje);
        Listen(spawnLodeAfter15Seconds, enviorementInterface.SpawnEnviorementObjeAfter15Seconds);
        Listen(dropCollected, enviorementInterface.OnDropObjeCollected);
        // Only a chest that the human picks up is kept for the human.
        Listen(cameraFocuserChanged, human => human.EOnLootCollected += (player, drop) =>
        {
            if (drop.dropItem.onConsumeEvent == chestOpened) inGameCountables.OnCountableGained(chestEssence);
        });
        Listen(inGameCountableGained, inventorySetter.AddCountable);
        Listen(cameraFocuserChanged, backPackUI.AssignBackPackPlayer);
        Listen(gameEnd, backPackUI.OnGameEnd);
        Listen(backToMenu, dropPooler.OnGameEnd);
    }

    /// <summary>
    /// The arena's world: pieces, gold and two lodes in the middle, walls at its edges that close
    /// in near the end, potions thrown by the bots when they die, a drop pool and a backpack.
    /// </summary>
    private void ArenaWorld(GameMode mode)
    {
        mode.allowBackpack = true;
        ModeWorld(mode, 6, 2, 2);
        GameObject arena = mode.enviorementSetter.enviorementObject;

        for (int i = 0; i < 4; i++)
        {
            Vector3 inward = Quaternion.Euler(0f, 0f, i * 90f) * Vector3.left;
            GameObject wall = Child(arena, "Wall");
            wall.transform.position = -inward * 12f;
            wall.transform.rotation = Quaternion.Euler(0f, 0f, i * 90f);
            wall.AddComponent<BoxCollider2D>().size = new Vector2(1f, 26f);
            wall.AddComponent<Wall>().oppositeDirection = inward;
            WallPusher pusher = wall.AddComponent<WallPusher>();
            pusher.rgbd = wall.AddComponent<Rigidbody2D>();
            pusher.rgbd.bodyType = RigidbodyType2D.Kinematic;
            pusher.pushSpeed = inward * 0.1f;
            PrefabListener(wall, wallsClose, pusher.StartPush);
            PrefabListener(wall, wallsStop, pusher.StopPush);
        }

        GameRule rule = mode.gameRule;
        rule.timerEvents.Insert(rule.timerEvents.FindIndex(e => e.gameEvent == timeIsUp), new TimerEvents { time = 150f, gameEvent = wallsClose });
        rule.timerEvents.Insert(rule.timerEvents.FindIndex(e => e.gameEvent == timeIsUp), new TimerEvents { time = 170f, gameEvent = wallsStop });

        foreach (TeamPlayerTypes team in mode.playerTypes.teams)
        {
            foreach (PlayerType kind in team.players)
            {
                if (kind.controller != botType) continue;
                kind.dropThrower = true;
                kind.drops.Add(new Dice_ItemDropData { rate = 1f, itemDropData = new ItemDropData { rate = 1, dropData = potionDrop } });
                kind.dropCounts.Add(new Dice_Int { count = 1, rate = 1f });
            }
        }
    }

    /// <summary>
    /// A mode's world in the middle of its arena, laid once the players are in: pieces to eat,
    /// lodes to mine, whose chests the drop pool throws, and gold lying about.
    /// </summary>
    private void ModeWorld(GameMode mode, int pieces, int lodes, int gold)
    {
        GameObject arena = mode.enviorementSetter.enviorementObject;
        ModeEnviorement enviorement = arena.GetComponent<ModeEnviorement>();
        mode.enviorementSetter.dropObject = dropPrefab;
        GameObject middle = Child(arena, "MiddleArea");
        middle.transform.localScale = new Vector3(6f, 6f, 1f);
        SpawnPack middlePack = new SpawnPack { spawnPlaces = new List<SpawnPlace> { new SpawnPlace { place = middle, spawnRate = 1f } } };
        if (pieces > 0)
        {
            enviorement.enviorementSpawnPacks.Add(new GameObjectSpawnPack
            {
                packName = piecesPack, enviorementObjeType = EnviorementObjeType.Piece, obje = piecePrefab,
                parentObje = Child(arena, "Pieces"), spawnPack = middlePack, spawnSetCounts = new List<int> { pieces }
            });
        }
        if (lodes > 0)
        {
            enviorement.enviorementSpawnPacks.Add(new GameObjectSpawnPack
            {
                packName = lodesPack, teamNo = 4, enviorementObjeType = EnviorementObjeType.Build, obje = lodePrefab,
                parentObje = Child(arena, "Lodes"), spawnPack = middlePack, spawnSetCounts = new List<int> { lodes }
            });
            mode.includeDropSystem = true;
            mode.dropCount = 4;
        }
        if (gold > 0)
        {
            enviorement.enviorementDropPacks.Add(new EnviorementDropPack
            {
                packName = lootPack, parentObje = Child(arena, "LootDrops"), dropData = new List<DropData> { goldDrop },
                spawnPack = middlePack, spawnSetCounts = new List<int> { gold }
            });
        }
        GameRule rule = mode.gameRule;
        rule.timerEvents.Insert(rule.timerEvents.FindIndex(e => e.gameEvent == spawnPlayers) + 1, new TimerEvents { time = 0.5f, gameEvent = spawnEnviorement });
    }

    /// <summary>The match backpack: the slots the human's pack fills, and the button that shows them.</summary>
    private void BuildMatchBackPack()
    {
        slotPrefab = new GameObject("Slot", typeof(RectTransform));
        Engine.KeepOutsideScene(slotPrefab);
        SlotDisplayer slot = slotPrefab.AddComponent<SlotDisplayer>();
        slot.dropImage = Child(slotPrefab, "SlotImage", typeof(RectTransform)).AddComponent<Image>();
        slot.dropCount = Child(slotPrefab, "SlotCount", typeof(RectTransform)).AddComponent<TextMeshProUGUI>();
        slot.dropButton = ItemButton(slotPrefab, "UseSlot", slot.OnClickButton);
        slot.removeItemButton = ItemButton(slotPrefab, "DropSlot", slot.DropItem);

        // The slots are made when the scene loads, so that each is cleared once, before a match
        // fills it; the backpack button shows and hides them.
        GameObject slots = Child(canvas, "MatchSlots", typeof(RectTransform));
        backPackUI = slots.AddComponent<BackPackUI>();
        backPackUI.slotCount = Whole(4);
        backPackUI.backPackParentUI = slots.transform;
        backPackUI.slotDisplayer = slotPrefab;
        backPackUI.inventorySetter = inventorySetter;
        backPackUI.backPackInterface = backPack;
        backPackUI.boosterManager = boosterManager;

        slotActivator = game.backpackObje.AddComponent<SlotActivator>();
        slotActivator.slotsParent = slots;
        slotActivator.showBackPack = showBackPack;
        slotActivator.closeBackPack = closeBackPack;
        ItemButton(game.backpackObje, "BackPack", slotActivator.ShowSlots);
        Listen(startScene, () => slots.SetActive(false));
        Listen(showBackPack, () => slots.SetActive(true));
        Listen(closeBackPack, () => slots.SetActive(false));
    }

    private static DropData Loot(Countable item, int count, DropLoseCondition loseCondition)
    {
        DropData drop = new DropData { type = DropType.AddInventory_AtEndOfGame, loseCondition = loseCondition };
        drop.dropItem = new CountableUser
        {
            collectableType = item.collectableType, itemType = item.itemType, sprite = item.sprite, description = item.description,
            displayColor = item.displayColor, stackable = item.stackable, showInInventory = item.showInInventory, count = count,
            onConsumeEvent = item.onConsumeEvent, effects = new List<Effect>()
        };
        return drop;
    }

    /// <summary>A piece: a small trigger that players eat, then moved elsewhere in its area.</summary>
    private GameObject PiecePrefab()
    {
        GameObject prefab = new GameObject("Piece");
        prefab.SetActive(false);
        Engine.KeepOutsideScene(prefab);
        Piece piece = prefab.AddComponent<Piece>();
        piece.pieceReadyToSpawn = pieceReadyToSpawn;
        piece.pieceType = content.fire;
        piece.size = Number(1f);
        piece.sr = prefab.AddComponent<SpriteRenderer>();
        prefab.AddComponent<CircleCollider2D>().isTrigger = true;
        prefab.GetComponent<CircleCollider2D>().radius = 0.3f;
        prefab.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        piece.colliderChecker = prefab.AddComponent<ColliderChecker>();
        piece.colliderChecker.tags.Add("Player");
        return prefab;
    }

    /// <summary>A drop lying in the world, picked up by the first player to touch it.</summary>
    private GameObject DropPrefab()
    {
        GameObject prefab = new GameObject("Drop");
        Engine.KeepOutsideScene(prefab);
        Drop drop = prefab.AddComponent<Drop>();
        drop.minForce = 50f;
        drop.maxForce = 100f;
        drop.onDropCollected = dropCollected;
        drop.spriteRenderer = prefab.AddComponent<SpriteRenderer>();
        prefab.AddComponent<CircleCollider2D>().isTrigger = true;
        prefab.GetComponent<CircleCollider2D>().radius = 0.3f;
        drop.rgbd = prefab.AddComponent<Rigidbody2D>();
        drop.rgbd.drag = 5f;
        drop.colliderChecker = prefab.AddComponent<ColliderChecker>();
        drop.colliderChecker.tags.Add("Player");
        return prefab;
    }

    /// <summary>
    /// The thrower a bot carries: it throws a little ahead of the body, so that the dead body does
    /// not pick up its own loot.
    /// </summary>
    private GameObject DropThrowerPrefab()
    {
        GameObject prefab = new GameObject("DropThrower");
        Engine.KeepOutsideScene(prefab);
        prefab.transform.localPosition = new Vector3(1.5f, 0f, 0f);
        DropThrower thrower = prefab.AddComponent<DropThrower>();
        PointerListener(prefab, thrower.OnDropPoolerPoint);
        return prefab;
    }

    /// <summary>A build of a team, with health and the stats that skills' effects reach.</summary>
    private GameObject BuildPrefab<T>(string name, int team, float health) where T : TargetBuild
    {
        GameObject prefab = new GameObject(name);
        prefab.SetActive(false);
        Engine.KeepOutsideScene(prefab);
        prefab.tag = "TargetBuild";
        T build = prefab.AddComponent<T>();
        build.teamNo = team;
        build.col = prefab.AddComponent<CircleCollider2D>();
        prefab.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        foreach (System.Type type in new[] { typeof(EffectSetter), typeof(HealthSetter), typeof(TakenDamageCalculator), typeof(DefenseSetter_TargetBuild), typeof(EffectRunnerPooler) })
        {
            prefab.AddComponent(type);
        }
        WirePrefab(prefab);
        build.healthSetter.defaultMaxHealth = Number(health);
        return prefab;
    }

    /// <summary>A listener on a prefab for the drop pool's pointer, answered by one of its own components.</summary>
    private void PointerListener(GameObject prefab, UnityAction<GameObject> response)
    {
        GameEventListener_GameObject listener = prefab.AddComponent<GameEventListener_GameObject>();
        listener.Event = dropPoolerPointer;
        listener.Response.AddPersistentListener(response);
    }

    private static void PrefabListener(GameObject prefab, GameEvent gameEvent, UnityAction response)
    {
        GameEventListener listener = prefab.AddComponent<GameEventListener>();
        listener.Event = gameEvent;
        listener.Response.AddPersistentListener(response);
    }
}
