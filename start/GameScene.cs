/*
 * Assembles the game scene in code: stages, save and load managers, the menu, the admin console
 * and the startup controller, all tied together by shared GameEvent assets. Build parents
 * everything under a root that stays inactive until its last step, so no component wakes before
 * its fields are set. Each Listen call creates its own listener object under Managers, named after
 * its event, holding one event and one persistent response. GameStarter holds the startScene,
 * onFirstLogin, loadData and onAllDataLoaded events and is told through nine callbacks as each
 * storer or loader reports.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds in code what the game's scene holds: the managers, the menu and game stages, and the
/// GameStarter, wired as the scene wires them. Everything is built under an inactive root, so no
/// Awake or OnEnable runs before the fields are set; GameStarter comes last so that its listeners
/// are registered when its Awake raises the first events.
/// </summary>
public partial class GameScene
{
    /// <summary>
    /// One Content instance supplies every shared data asset the builders wire in; each builder
    /// refers to it as c.
    /// </summary>
    public readonly Content content = new Content();
    public GameObject root, managers, canvas;
    public MenuStage menuStage;
    public GameStage gameStage;
    public StageManager stageManager;
    public GameStarter gameStarter;
    public InventorySetter inventorySetter;
    public Hack_AdminMode admin;
    public InventoryDataStorer inventoryStorer;
    public InventoryFiller inventoryFiller;
    public AchievementStorer achievementStorer;
    public AchievementDataFiller achievementFiller;
    public BackPackInterface backPack;
    public BackPackStorer backPackStorer;
    public BackPackFiller backPackFiller;
    public ExpGainSetter expGainSetter;
    public ShopFiller shopFiller;
    public PlayerPreferencesStorer preferencesStorer;
    public PlayerPreferencesSetter preferencesSetter;
    public MainLevelSetter mainLevelSetter;
    public ShopTimer shopTimer;
    public InventoryUISetter inventoryUI;
    public MenuPlayerSkinChanger skinChanger;
    public FirstImage firstImage;

    // Events shared between the objects, as the scene's event assets.
    public readonly GameEvent onAllDataLoaded = Event("OnAllDataLoaded"), startScene = Event("StartScene"),
        onFirstLogin = Event("OnFirstLogin"), loadData = Event("LoadData"),
        inventoryInitialized = Event("InventoryInitialized"), achievementInitialized = Event("AchievementInitialized"),
        backPackInitialized = Event("BackPackInitialized"), embargoInitialized = Event("EmbargoInitialized"),
        inventoryLoaded = Event("InventoryLoaded"), achievementLoaded = Event("AchievementLoaded"),
        backPackLoaded = Event("BackPackLoaded"), embargoLoaded = Event("EmbargoLoaded"), shopLoaded = Event("ShopLoaded"),
        countableChanged = Event("CountableChanged"), skinAdded = Event("SkinAdded"), titleAdded = Event("TitleAdded"),
        expChanged = Event("ExpChanged"), levelUp = Event("LevelUp"), refreshInventory = Event("RefreshInventory"),
        refreshSkins = Event("RefreshSkins"), refreshShopPage = Event("RefreshShopPage"), refreshDice = Event("RefreshDice"),
        checkAchievements = Event("CheckAchievements"), modeSelectionClosed = Event("ModeSelectionClosed"), setGame = Event("SetGame"),
        backPackChanged = Event("BackPackChanged");
    /// <summary>
    /// Payload events are made with Content.Asset of their own type and take their responses
    /// through Listen&lt;T&gt;.
    /// </summary>
    public readonly GameEvent_CountableUser countableGained = Content.Asset<GameEvent_CountableUser>("CountableGained"),
        viewItem = Content.Asset<GameEvent_CountableUser>("ViewItem");
    public readonly GameEvent_Skin skinGained = Content.Asset<GameEvent_Skin>("SkinGained"),
        playerSkinChanged = Content.Asset<GameEvent_Skin>("PlayerSkinChanged");
    public readonly GameEvent_Title titleGained = Content.Asset<GameEvent_Title>("TitleGained"),
        titleChanged = Content.Asset<GameEvent_Title>("TitleChanged");
    public readonly GameEvent_string playerNameChanged = Content.Asset<GameEvent_string>("PlayerNameChanged");
    public readonly GameEvent_StringVariable elementChanged = Content.Asset<GameEvent_StringVariable>("ElementChanged"),
        achievementConditionOccured = Content.Asset<GameEvent_StringVariable>("AchievementConditionOccured"),
        activeModeChanged = Content.Asset<GameEvent_StringVariable>("ActiveModeChanged"),
        openMode = Content.Asset<GameEvent_StringVariable>("OpenMode");

    public void Build()
    {
        // The root is made inactive before anything is added under it. Every later child is then
        // inactive in the hierarchy too, so the components added while building stay asleep until
        // the last line of Build.
        root = new GameObject("Scene");
        root.SetActive(false);
        managers = Child(root, "Managers");
        canvas = Child(root, "Canvas");
        // The order of these calls matters. BuildStages makes menuStage, on which BuildSaving and
        // BuildMenu place their UI. BuildSaving makes preferencesSetter, which BuildMenu registers
        // as a listener. BuildAdmin looks up the MainLevelSetter that BuildSaving added.
        BuildStages();
        BuildSaving();
        BuildMenu();
        BuildAdmin();
        BuildInventory();
        BuildExtras();
        BuildWheel();
        BuildShop();
        BuildProgress();
        BuildWardrobe();
        BuildMatch();
        BuildTools();
        BuildStarter();
        // Activating the root wakes every component built above in a single step.
        root.SetActive(true);
    }

    private void BuildStages()
    {
        menuStage = Child(canvas, "Menu").AddComponent<MenuStage>();
        menuStage.stageName = "Menu";
        gameStage = Child(canvas, "Game").AddComponent<GameStage>();
        gameStage.stageName = "Game";
        // Only the Menu stage starts visible; the Game stage starts switched off.
        gameStage.gameObject.SetActive(false);
        stageManager = managers.AddComponent<StageManager>();
        stageManager.stages.Add(menuStage);
        stageManager.stages.Add(gameStage);
        // Both stages are in the manager's list, menu first; startScene sets the menu stage.
        Listen(startScene, () => stageManager.Set(menuStage));
    }

    /// <summary>The first-login storers, the loaders, and the storers that write each change again.</summary>
    private void BuildSaving()
    {
        Content c = content;
        GameObject saving = Child(managers, "Saving");

        inventorySetter = saving.AddComponent<InventorySetter>();
        inventorySetter.inventory = c.inventory;
        inventorySetter.onSkinAdded = skinAdded;
        inventorySetter.onCountableChanged = countableChanged;
        inventorySetter.onTitleAdded = titleAdded;
        inventorySetter.onExpChanged = expChanged;
        inventorySetter.expType = c.experience;

        inventoryStorer = saving.AddComponent<InventoryDataStorer>();
        inventoryFiller = saving.AddComponent<InventoryFiller>();
        // The storer and the filler get the same inventory and the same three file paths in one
        // loop, so both work on the same files. The achievement and backpack pairs below follow
        // the same pattern.
        foreach (InventoryIO io in new InventoryIO[] { inventoryStorer, inventoryFiller })
        {
            io.playerInventory = c.inventory;
            io.inventorySkinsPath = "/InventorySkins.dat";
            io.inventoryCountablesPath = "/InventoryCountables.dat";
            io.inventoryTitlesPath = "/InventoryTitles.dat";
        }
        inventoryStorer.onInventoryInitialized = inventoryInitialized;
        inventoryFiller.allData = c.allData;
        inventoryFiller.onInventoryDataLoaded = inventoryLoaded;

        achievementStorer = saving.AddComponent<AchievementStorer>();
        achievementFiller = saving.AddComponent<AchievementDataFiller>();
        foreach (AchievementIO io in new AchievementIO[] { achievementStorer, achievementFiller })
        {
            io.achievementData = c.achievementData;
            io.achievementModeFileExtension = ".achievement";
        }
        achievementStorer.onAchievementInitialized = achievementInitialized;
        achievementFiller.onAchievementDataLoaded = achievementLoaded;

        backPack = saving.AddComponent<BackPackInterface>();
        backPack.onBackPackCurrentPackChanged = backPackChanged;
        backPack.maxCount = 5;
        backPackStorer = saving.AddComponent<BackPackStorer>();
        backPackFiller = saving.AddComponent<BackPackFiller>();
        foreach (BackPackIO io in new BackPackIO[] { backPackStorer, backPackFiller })
        {
            io.backPackInterface = backPack;
            io.backPackPath = "/BackPack.dat";
        }
        backPackStorer.backPackInitialized = backPackInitialized;
        backPackFiller.allData = c.allData;
        backPackFiller.backPackDataLoaded = backPackLoaded;

        expGainSetter = saving.AddComponent<ExpGainSetter>();
        expGainSetter.levelEmbargoDataLoaded = embargoLoaded;
        expGainSetter.levelEmbargonDataInitialized = embargoInitialized;
        expGainSetter.levelEmbargos = c.embargos;
        expGainSetter.embargoDataPath = "/LevelEmbargos.dat";
        // inventorySetter reaches expGainSetter directly through a field, not through an event.
        inventorySetter.expGainSetter = expGainSetter;

        shopFiller = saving.AddComponent<ShopFiller>();
        shopFiller.allShopData = c.allShopData;
        shopFiller.currentList = c.currentShopList;
        shopFiller.currentShopPath = "/Shop.dat";
        shopFiller.onShopListLoaded = shopLoaded;
        shopFiller.countableType = c.shopCountableType;
        shopFiller.skinType = c.shopSkinType;

        preferencesStorer = saving.AddComponent<PlayerPreferencesStorer>();
        preferencesStorer.titleExtension = c.titleKey;
        preferencesStorer.nameExtension = c.nameKey;
        preferencesStorer.bodySkinExtension = c.bodySkinKey;
        preferencesStorer.weaponSkinExtension = c.weaponSkinKey;
        preferencesStorer.elementExtension = c.elementKey;
        preferencesStorer.bodyType = c.bodyType;
        preferencesStorer.weaponType = c.weaponType;
        preferencesStorer.bodyDefaultSkin = c.bodyDefault;
        preferencesStorer.weaponDefaultSkin = c.weaponDefault;
        preferencesStorer.defaultElement = c.fire;

        mainLevelSetter = saving.AddComponent<MainLevelSetter>();
        mainLevelSetter.expGainSetter = expGainSetter;
        mainLevelSetter.playerCurrentLevelExtension = c.levelKey;
        mainLevelSetter.onCountableChanged = countableChanged;
        mainLevelSetter.onLevelUp = levelUp;
        mainLevelSetter.inventory = c.inventory;
        mainLevelSetter.expType = c.experience;
        mainLevelSetter.currentLevel = Content.Asset<IntVariable>("CurrentLevel");
        mainLevelSetter.mainExp = Content.Asset<IntVariable>("MainExp");
        mainLevelSetter.data = c.levels;
        mainLevelSetter.defaultLevel = 1;
        mainLevelSetter.maxExpThreshold = 200f;
        // This assignment closes a loop. mainLevelSetter already holds expGainSetter, and only now
        // that mainLevelSetter exists can expGainSetter hold it in return.
        expGainSetter.mainLevelSetter = mainLevelSetter;

        // The preferences are written before the four storers report, so they are in place when
        // the loaders finish.
        Listen(onFirstLogin, mainLevelSetter.OnFirstLogin);
        Listen(onFirstLogin, preferencesStorer.OnFirstLogin);
        // Each storer below holds its own Initialized event: inventoryInitialized,
        // achievementInitialized, backPackInitialized and, through expGainSetter,
        // embargoInitialized. These are the four that BuildStarter forwards to GameStarter.
        Listen(onFirstLogin, inventoryStorer.OnFirstLogin);
        Listen(onFirstLogin, achievementStorer.OnFirstLogin);
        Listen(onFirstLogin, backPackStorer.OnFirstLogin);
        Listen(onFirstLogin, expGainSetter.FirstLogin);

        // loadData starts five loaders, one for each Loaded event they hold: inventory,
        // achievement, backpack, embargo and shop. These match the five Loaded callbacks on
        // GameStarter.
        Listen(loadData, inventoryFiller.FillInventory);
        Listen(loadData, achievementFiller.FillAchievements);
        Listen(loadData, backPackFiller.FillBackPack);
        Listen(loadData, expGainSetter.LoadEmbargoData);
        Listen(loadData, shopFiller.FillShopList);

        // Each change event is answered by the storer for that part of the data. For example,
        // countableGained reaches inventorySetter.AddCountable, inventorySetter holds
        // countableChanged, and countableChanged reaches StoreCountableData. Skins and titles take
        // the same path through skinAdded and titleAdded.
        Listen(countableChanged, inventoryStorer.StoreCountableData);
        Listen(skinAdded, inventoryStorer.StoreSkinData);
        Listen(titleAdded, inventoryStorer.StoreTitleData);
        Listen(backPackChanged, backPackStorer.StoreBackPackData);
        Listen(expChanged, mainLevelSetter.CheckExpAmounts);
        Listen(countableGained, inventorySetter.AddCountable);
        Listen(skinGained, inventorySetter.AddSkin);
        Listen(titleGained, inventorySetter.AddTitle);
        // playerSkinChanged has three listeners in all: the inventory's current skin, the stored
        // preference, and the menu's skin changer added in BuildMenu.
        Listen(playerSkinChanged, inventorySetter.ChangeCurrentSkin);
        Listen(playerSkinChanged, preferencesStorer.OnSkinChanged);
        Listen(titleChanged, preferencesStorer.OnTitleChanged);
        Listen(playerNameChanged, preferencesStorer.OnNameChanged);
        Listen(elementChanged, preferencesStorer.OnElementChanged);

        // The preferences setter uses the same key assets as the preferences storer and holds the
        // same four change events that the storer listens to above.
        preferencesSetter = saving.AddComponent<PlayerPreferencesSetter>();
        preferencesSetter.playerInventory = c.inventory;
        preferencesSetter.titleExtension = c.titleKey;
        preferencesSetter.nameExtension = c.nameKey;
        preferencesSetter.bodySkinExtension = c.bodySkinKey;
        preferencesSetter.weaponSkinExtension = c.weaponSkinKey;
        preferencesSetter.elementExtension = c.elementKey;
        preferencesSetter.playerNameChanged = playerNameChanged;
        preferencesSetter.playerSkinChanged = playerSkinChanged;
        preferencesSetter.elementChanged = elementChanged;
        preferencesSetter.titleChanged = titleChanged;
        preferencesSetter.bodyType = c.bodyType;
        preferencesSetter.weaponType = c.weaponType;
        preferencesSetter.earthElement = c.earth;
        preferencesSetter.fireElement = c.fire;
        preferencesSetter.waterElement = c.water;
        preferencesSetter.windElement = c.wind;

        shopTimer = saving.AddComponent<ShopTimer>();
        shopTimer.shopRefreshTime = c.shopRefreshTime;
        shopTimer.refreshShopPage = refreshShopPage;

        Listen(onAllDataLoaded, mainLevelSetter.OnLogin);
        Listen(onAllDataLoaded, shopTimer.OnLogin);
        // The level text and exp filler are placed on the menu stage, which is why BuildStages
        // must run first.
        mainLevelSetter.currentLevelText = Child(menuStage.gameObject, "LevelText", typeof(RectTransform)).AddComponent<TextMeshProUGUI>();
        mainLevelSetter.fillerImage = (RectTransform)Child(menuStage.gameObject, "ExpFiller", typeof(RectTransform)).transform;
    }

    /// <summary>The menu screen: splash, player, inventory.</summary>
    private void BuildMenu()
    {
        Content c = content;
        GameObject menu = menuStage.gameObject;

        firstImage = managers.AddComponent<FirstImage>();
        // The splash is a direct child of the canvas, not of a stage, and shows the word Loading.
        // FirstImage's OnLogin is the last onAllDataLoaded listener added in this method.
        firstImage.obje = Child(canvas, "Splash", typeof(RectTransform));
        firstImage.obje.AddComponent<TextMeshProUGUI>().text = "Loading";

        TextChanger playerName = Child(menu, "PlayerName", typeof(RectTransform)).AddComponent<TextChanger>();
        playerName.text = playerName.gameObject.AddComponent<TextMeshProUGUI>();
        Listen(playerNameChanged, playerName.OnChange);
        TextMeshProUGUI element = Child(menu, "Element", typeof(RectTransform)).AddComponent<TextMeshProUGUI>();
        // The element and title texts are set by lambdas: one takes the element payload's value,
        // the other its title's value.
        Listen(elementChanged, e => element.text = e.value);
        TextMeshProUGUI title = Child(menu, "Title", typeof(RectTransform)).AddComponent<TextMeshProUGUI>();
        Listen(titleChanged, t => title.text = t.title.value);

        skinChanger = managers.AddComponent<MenuPlayerSkinChanger>();
        skinChanger.playerProfile = c.humanProfile;
        foreach (StringVariable type in new[] { c.bodyType, c.weaponType })
        {
            // One Image is made for each skin type, body and weapon, named by the type's value
            // followed by Image.
            skinChanger.imageTypes.Add(new ImageTypes { skinType = type, image = Child(menu, type.value + "Image", typeof(RectTransform)).AddComponent<Image>() });
        }
        Listen(playerSkinChanged, skinChanger.OnPlayerSkinChanged);

        // The grid lives on the menu: it is refreshed while the menu shows it, and on each return to it.
        GameObject inventory = Child(menu, "Inventory", typeof(RectTransform));
        inventoryUI = inventory.AddComponent<InventoryUISetter>();
        inventoryUI.playerInventory = c.inventory;
        inventoryUI.parentObject = Child(inventory, "InventoryViewport", typeof(RectTransform));
        // columnCount matches the four slots InventoryRow builds into each row.
        inventoryUI.rowObject = InventoryRow(4);
        inventoryUI.columnCount = 4;
        inventoryUI.minRowCount = 2;
        ListenWhileOpen(inventory, refreshInventory, inventoryUI.SetInventory);
        ListenWhileOpen(inventory, countableChanged, inventoryUI.SetInventory);

        Listen(onAllDataLoaded, inventoryUI.OnLogin);
        Listen(onAllDataLoaded, skinChanger.OnLogin);
        // After the menu shows the profile's skins, so the remembered ones are put on over them.
        Listen(onAllDataLoaded, preferencesSetter.FillPlayerPreferences);
        Listen(onAllDataLoaded, firstImage.OnLogin);
    }

    /// <summary>A row prefab of inventory slots, kept outside the scene.</summary>
    private GameObject InventoryRow(int columns)
    {
        // The row is not under the inactive root, so it and its slots are active at once and their
        // components wake as they are added.
        GameObject row = new GameObject("InventoryRow", typeof(RectTransform));
        Engine.KeepOutsideScene(row);
        for (int i = 0; i < columns; i++)
        {
            InventorySlot slot = Child(row, "Slot", typeof(RectTransform)).AddComponent<InventorySlot>();
            slot.countableImage = Child(slot.gameObject, "Icon", typeof(RectTransform)).AddComponent<Image>();
            slot.countText = Child(slot.gameObject, "Count", typeof(RectTransform)).AddComponent<TextMeshProUGUI>();
            slot.viewItemButton = Child(slot.gameObject, "ViewItem", typeof(RectTransform)).AddComponent<Button>();
            // Each slot's ViewItem button calls that slot's own OnClick, and every slot holds the
            // one viewItem event.
            slot.viewItemButton.onClick.AddPersistentListener((UnityAction)slot.OnClick);
            slot.viewItem = viewItem;
        }
        return row;
    }

    /// <summary>The admin console, reached through its text field.</summary>
    private void BuildAdmin()
    {
        admin = managers.AddComponent<Hack_AdminMode>();
        // includeInactive true is needed here. Managers sits under the still-inactive root, so
        // without it GetComponentInChildren would skip the MainLevelSetter on the Saving child and
        // return null.
        admin.mainLevelSetter = managers.GetComponentInChildren<MainLevelSetter>(true);
        admin.refreshInventory = refreshInventory;
        admin.refreshSkins = refreshSkins;
        admin.refreshShopPage = refreshShopPage;
        admin.refreshDice = refreshDice;
        admin.skinGained = skinGained;
        admin.countableGained = countableGained;
        admin.titleGained = titleGained;
        admin.allData = content.allData;
        admin.achievementData = content.achievementData;
        admin.achievementConditionOccured = achievementConditionOccured;
        admin.activeModeChanged = activeModeChanged;
        admin.checkAchievements = checkAchievements;
        admin.modeNames = content.modeNames;
        admin.gameModeSelectionSceneDeactivated = modeSelectionClosed;
        admin.openMode = openMode;
        admin.setGame = setGame;

        TMP_InputField console = Child(menuStage.gameObject, "AdminConsole", typeof(RectTransform)).AddComponent<TMP_InputField>();
        // The console hands its finished text to PlayerHackManager when editing ends.
        console.onEndEdit.AddPersistentListener((UnityAction<string>)admin.PlayerHackManager);
    }

    private void BuildStarter()
    {
        // These lambdas read gameStarter when the event fires, not now. A method group such as
        // gameStarter.InventoryDataInitialized would need the instance here, but gameStarter stays
        // null until the lines below.
        Listen(inventoryInitialized, () => gameStarter.InventoryDataInitialized());
        Listen(achievementInitialized, () => gameStarter.AchievementDataInitialized());
        Listen(backPackInitialized, () => gameStarter.BackPackDataInitialized());
        Listen(embargoInitialized, () => gameStarter.LevelEmbargoDataInitialized());
        Listen(inventoryLoaded, () => gameStarter.InventoryDataLoaded());
        Listen(achievementLoaded, () => gameStarter.AchievementDataLoaded());
        Listen(backPackLoaded, () => gameStarter.BackPackDataLoaded());
        Listen(embargoLoaded, () => gameStarter.LevelEmbargoDataLoaded());
        Listen(shopLoaded, () => gameStarter.ShopDataLoaded());

        // GameStarter is parented to the root itself rather than to Managers, and it is added
        // after every listener above.
        gameStarter = Child(root, "GameStarter").AddComponent<GameStarter>();
        gameStarter.onAllDataLoaded = onAllDataLoaded;
        gameStarter.startScene = startScene;
        gameStarter.onFirstLogin = onFirstLogin;
        gameStarter.loadData = loadData;
    }

    // ---- building helpers ----

    public static GameEvent Event(string name)
    {
        // Shorthand for a plain, payload-free event asset.
        return Content.Asset<GameEvent>(name);
    }

    public static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        GameObject child = new GameObject(name, components);
        // With worldPositionStays false, the child keeps its default local position, rotation and
        // scale under the parent instead of being adjusted to hold a world pose.
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    /// <summary>A listener object under Managers, as the scene keeps one for each response.</summary>
    private GameObject ListenerHost(ScriptableObject gameEvent)
    {
        // Every listener gets a new Managers child named On followed by the event's name, so two
        // listeners on one event make two objects with the same name.
        return Child(managers, "On" + gameEvent.name);
    }

    public void Listen(GameEvent gameEvent, UnityAction response)
    {
        // One GameEventListener is made per response; its Event is set before the response is
        // added, while the host is still inactive.
        GameEventListener listener = ListenerHost(gameEvent).AddComponent<GameEventListener>();
        listener.Event = gameEvent;
        listener.Response.AddPersistentListener(response);
    }

    /// <summary>A payload listener: the game's GameEventListener_X for the event's payload type.</summary>
    public void Listen<T>(GameEvent<T> gameEvent, UnityAction<T> response)
    {
        // The listener type is found at runtime: the first type in GameEventListener<T>'s assembly
        // whose direct base is GameEventListener<T>, for the payload type T of the event passed.
        Type type = Array.Find(typeof(GameEventListener<T>).Assembly.GetTypes(), t => t.BaseType == typeof(GameEventListener<T>));
        Component listener = ListenerHost(gameEvent).AddComponent(type);
        // The Event and Response fields are reached by name through reflection, because the
        // concrete type is known only as a Type. Response is treated as a UnityEventBase so the
        // typed response can be added to it.
        type.GetField("Event").SetValue(listener, gameEvent);
        ((UnityEventBase)type.GetField("Response").GetValue(listener)).AddPersistentListener(response);
    }
}
