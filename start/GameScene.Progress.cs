/*
 * Builds the player's progress in a fixed order: tiers first, then the mode screen and game rules,
 * then the achievement systems. Three index-aligned sequences hold it together: Content.modeNames,
 * the necessaryLevels array and the achievement data's modes, with modeAchievementListeners
 * following that same order. Mode buttons raise modeSelectionClosed, openMode and setGame.
 * openMode is passed on as activeModeChanged to the achievement manager and storer, and a match's
 * listeners report into achievementConditionOccured. Newly gained achievements flow through
 * achievementGained to the game-stage displayer, and collected rewards are stored, rechecked and
 * paid into the inventory.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The player's progress: the account level with its level embargo, the mode buttons it unlocks,
/// each mode's first-play helper, and the achievements counted per mode, flagged, browsed,
/// collected and saved.
/// </summary>
public partial class GameScene
{
    public AchievementManager achievementManager;
    public AchievementSceneSetter achievementScene;
    public AchievementListenerInterface achievementListenerInterface;
    public AchievementDisplayer achievementDisplayer;
    public ModeHelperSetter modeHelperSetter;
    public GameRuleInterface gameRuleInterface;
    public GameObject modesPanel, achievementsPanel;

    /// <summary>Each mode's achievement listener, in the order of Content.modeNames, for its GameMode.</summary>
    public readonly List<AchievementListener> modeAchievementListeners = new List<AchievementListener>();

    public readonly GameEvent_StringVariable canPassLevel = Content.Asset<GameEvent_StringVariable>("CanPassLevel"),
        achievementModeSelected = Content.Asset<GameEvent_StringVariable>("AchievementModeSelected"),
        thereIsAchievementForMode = Content.Asset<GameEvent_StringVariable>("ThereIsAchievementForMode"),
        thereIsNoAchievementForMode = Content.Asset<GameEvent_StringVariable>("ThereIsNoAchievementForMode");
    public readonly GameEvent thereIsAchievement = Event("ThereIsAchievement"), thereIsNoAchievement = Event("ThereIsNoAchievement"),
        achievementRewardCollected = Event("AchievementRewardCollected");
    public readonly GameEvent_Countable achievementCountableGained = Content.Asset<GameEvent_Countable>("AchievementCountableGained");
    public readonly GameEvent_Achievement achievementGained = Content.Asset<GameEvent_Achievement>("AchievementGained");
    public readonly GameEvent_float timerStarted = Content.Asset<GameEvent_float>("TimerStarted");

    private void BuildProgress()
    {
        // The tiers go in first, so every root already holds its two tiers when BuildAchievements
        // hands achievementData to the manager, the screen and the displayer.
        BuildAchievementTiers();
        BuildModes();
        BuildAchievements();
    }

    /// <summary>Two tiers on every root: gold first, then a title.</summary>
    private void BuildAchievementTiers()
    {
        Content c = content;
        c.champion.titleColor = Content.Asset<ColorVariable>("ChampionColor");
        c.rookie.titleColor = Content.Asset<ColorVariable>("RookieColor");
        // For each root type: the first tier's score, condition and gold, the second's score,
        // condition and title.
        Dictionary<string, (int, string, int, int, string, Title)> tiers = new Dictionary<string, (int, string, int, int, string, Title)>
        {
            { "Kills", (3, "Kill 3 enemies", 100, 5, "Kill 5 more enemies", c.champion) },
            { "Wins", (1, "Win a match", 50, 3, "Win 3 more matches", c.rookie) },
            { "Lodes", (1, "Destroy a lode", 50, 5, "Destroy 5 more lodes", c.rookie) },
            { "FiveLodes", (1, "Destroy 5 lodes in one life", 100, 2, "Do it twice more", c.champion) },
            { "Survive", (1, "Stay alive for 90 seconds", 50, 3, "Do it 3 more times", c.rookie) }
        };
        // Every root's type value must be one of the five keys above, or the dictionary indexer
        // throws KeyNotFoundException and the build stops.
        foreach (ModeAchievements mode in c.achievementData.modes)
        {
            foreach (AchievementRoot root in mode.roots)
            {
                (int firstScore, string first, int gold, int secondScore, string second, Title title) = tiers[root.type.value];
                // The order of the two Add calls fixes tier order: index 0 pays gold only, index 1
                // grants a title only.
                root.achievements.Add(Tier(firstScore, first, GoldReward(gold), null));
                root.achievements.Add(Tier(secondScore, second, null, title));
            }
        }
    }

    /// <summary>
    /// Clones content.goldItem with Object.Instantiate, so each tier sets its own count (100 or 50)
    /// without changing the shared item or the other tiers.
    /// </summary>
    private Countable GoldReward(int count)
    {
        Countable gold = Object.Instantiate(content.goldItem);
        gold.count = count;
        gold.displayColor = Content.Asset<ColorVariable>("GoldColor");
        return gold;
    }

    /// <summary>
    /// The asset is named by its description text, and the same text becomes the tier's shown
    /// description.
    /// </summary>
    private static Achievement Tier(int necessaryScore, string description, Countable gold, Title title)
    {
        Achievement tier = Content.Asset<Achievement>(description);
        tier.necessaryScore = necessaryScore;
        tier.description = description;
        // With no gold nothing is added, but the title is always assigned, so a gold-only tier
        // gets a null title.
        if (gold != null) tier.reward.countableRewards.Add(gold);
        tier.reward.title = title;
        return tier;
    }

    /// <summary>
    /// The mode selection screen, its buttons unlocked by level, and the helper panel each mode
    /// shows in the game screen on its first play. A boss win lifts the level embargo.
    /// </summary>
    private void BuildModes()
    {
        Content c = content;
        GameObject menu = menuStage.gameObject;
        // Level passes are handed to the experience setter.
        Listen(canPassLevel, expGainSetter.EventOccured);

        gameRuleInterface = Child(managers, "GameRule").AddComponent<GameRuleInterface>();
        gameRuleInterface.onTimerStarted = timerStarted;
        modeHelperSetter = Child(managers, "ModeHelper").AddComponent<ModeHelperSetter>();
        modeHelperSetter.gameRuleInterface = gameRuleInterface;
        modeHelperSetter.pathExtension = "HelperShown";
        // The game rule interface and the helper setter each keep a reference to the other.
        gameRuleInterface.modeHelperSetter = modeHelperSetter;

        Button play = Child(menu, "PlayButton", typeof(RectTransform)).AddComponent<Button>();
        modesPanel = Child(menu, "Modes", typeof(RectTransform));
        modesPanel.SetActive(false);
        play.onClick.AddPersistentListener((UnityAction)(() => modesPanel.SetActive(true)));
        Listen(modeSelectionClosed, () => modesPanel.SetActive(false));
        // Indexed by mode position, so modeNames may hold at most five entries before
        // necessaryLevels[i] throws; for example, the mode at i = 2 needs level 2.
        int[] necessaryLevels = { 1, 1, 2, 3, 4 };
        for (int i = 0; i < c.modeNames.Count; i++)
        {
            // Both mode and helper are declared inside the loop body, so each button's and
            // helper's lambdas capture that iteration's own values.
            StringVariable mode = c.modeNames[i];
            GameObject buttonObject = Child(modesPanel, mode.value, typeof(RectTransform));
            LevelModeButton levelButton = buttonObject.AddComponent<LevelModeButton>();
            levelButton.mainLevelSetter = mainLevelSetter;
            levelButton.necessaryLevel = necessaryLevels[i];
            levelButton.buttonImage = buttonObject.AddComponent<Image>();
            levelButton.modeButton = buttonObject.AddComponent<Button>();
            levelButton.modeButton.targetGraphic = levelButton.buttonImage;
            // A mode button does what the console's LoadMode does.
            levelButton.modeButton.onClick.AddPersistentListener((UnityAction)modeSelectionClosed.Raise);
            levelButton.modeButton.onClick.AddPersistentListener((UnityAction)(() => openMode.Raise(mode)));
            levelButton.modeButton.onClick.AddPersistentListener((UnityAction)setGame.Raise);

            GameObject helper = Child(gameStage.gameObject, mode.value + "Helper", typeof(RectTransform));
            helper.SetActive(false);
            // Underscores in the mode's name become spaces, so "A_B" would read "How to play A B".
            Child(helper, "HelperText", typeof(RectTransform)).AddComponent<TextMeshProUGUI>().text = "How to play " + mode.value.Replace('_', ' ');
            Button ok = Child(helper, "HelperOk", typeof(RectTransform)).AddComponent<Button>();
            ok.onClick.AddPersistentListener((UnityAction)(() => helper.SetActive(false)));
            // The OK button hides the helper first, then starts the match timer.
            ok.onClick.AddPersistentListener((UnityAction)gameRuleInterface.OnStartTimer);
            // Pairs each mode's name with its helper object for the helper setter.
            modeHelperSetter.modes.Add(new ModeNameAndHelper { modeName = mode, helperObject = helper });
        }
        Button close = Child(modesPanel, "CloseModes", typeof(RectTransform)).AddComponent<Button>();
        close.onClick.AddPersistentListener((UnityAction)(() => modesPanel.SetActive(false)));

        // The mode opened is the active mode for the achievements too.
        Listen(openMode, activeModeChanged.Raise);
        Listen(openMode, modeHelperSetter.OnModeChanged);
        // Each setGame lets the rule interface check whether this is the mode's first play.
        Listen(setGame, gameRuleInterface.CheckFirstTime);
    }

    /// <summary>
    /// The achievement manager counting the active mode's conditions, the achievement screen with a
    /// button per mode and a card per root, and the listeners a match joins.
    /// </summary>
    private void BuildAchievements()
    {
        Content c = content;
        GameObject menu = menuStage.gameObject;
        GameObject holder = Child(managers, "Achievements");

        // The manager is told of tiers both globally and per mode through the four flag events,
        // and it raises achievementGained for the end-of-match panel.
        achievementManager = holder.AddComponent<AchievementManager>();
        achievementManager.achievementData = c.achievementData;
        achievementManager.thereIsAchievementGlobal = thereIsAchievement;
        achievementManager.thereIsNoAchievementGlobal = thereIsNoAchievement;
        achievementManager.thereIsAchievementForMode = thereIsAchievementForMode;
        achievementManager.thereIsNoAchievementForMode = thereIsNoAchievementForMode;
        achievementManager.achievementGained = achievementGained;
        Listen(activeModeChanged, achievementManager.OnModeSelected);
        // The manager and the storer both follow the active mode, so counting and saving use the
        // same mode.
        Listen(activeModeChanged, achievementStorer.OnModeSelected);
        Listen(achievementConditionOccured, achievementManager.AchievementConditionOccured);
        // A check both evaluates the achievements and stores the data, in that order.
        Listen(checkAchievements, achievementManager.CheckAchievment);
        Listen(checkAchievements, achievementStorer.StoreAchievementData);

        Button open = Child(menu, "OpenAchievements", typeof(RectTransform)).AddComponent<Button>();
        GameObject ready = Child(menu, "AchievementsReady", typeof(RectTransform));
        ready.AddComponent<TextMeshProUGUI>().text = "Achievement ready";
        ready.SetActive(false);
        // The menu's "Achievement ready" label simply follows the global flag events.
        Listen(thereIsAchievement, () => ready.SetActive(true));
        Listen(thereIsNoAchievement, () => ready.SetActive(false));

        achievementsPanel = Child(menu, "Achievements", typeof(RectTransform));
        achievementsPanel.SetActive(false);
        open.onClick.AddPersistentListener((UnityAction)(() => achievementsPanel.SetActive(true)));
        Button close = Child(achievementsPanel, "CloseAchievements", typeof(RectTransform)).AddComponent<Button>();
        close.onClick.AddPersistentListener((UnityAction)(() => achievementsPanel.SetActive(false)));

        achievementScene = holder.AddComponent<AchievementSceneSetter>();
        achievementScene.achievementData = c.achievementData;
        achievementScene.buttonParents = Child(achievementsPanel, "AchievementModes", typeof(RectTransform));
        achievementScene.modeParent = Child(achievementsPanel, "AchievementRoots", typeof(RectTransform));
        // The roots area starts hidden, inside the achievements panel.
        achievementScene.modeParent.SetActive(false);
        achievementScene.achievementParent = Child(achievementScene.modeParent, "AchievementCards", typeof(RectTransform));
        // The screen gets three templates: a mode button, a root card and a splitter.
        achievementScene.buttonObject = AchievementModeButtonPrefab();
        achievementScene.achievementDisplayerObje = AchievementCardPrefab();
        achievementScene.splitterObje = new GameObject("Splitter", typeof(RectTransform));
        Engine.KeepOutsideScene(achievementScene.splitterObje);
        Listen(thereIsAchievementForMode, achievementScene.ThereIsAchievement);
        Listen(thereIsNoAchievementForMode, achievementScene.ThereIsNoAchievement);
        Listen(achievementModeSelected, achievementScene.ModeSelected);
        // Browsing a mode on the achievement screen also switches the storer to that mode.
        Listen(achievementModeSelected, achievementStorer.OnModeSelected);
        // Collecting a reward stores the data first, then rechecks, so the flags reflect the tier
        // just collected.
        Listen(achievementRewardCollected, achievementStorer.StoreAchievementData);
        Listen(achievementRewardCollected, achievementManager.CheckAchievment);
        // Countable rewards paid from a card land in the inventory.
        Listen(achievementCountableGained, inventorySetter.AddCountable);
        // Made once a start, before all data loaded flags them.
        Listen(achievementLoaded, achievementScene.CreateAchievementButtons);
        // A full check runs once all data is loaded, setting the ready flags for the start.
        Listen(onAllDataLoaded, achievementManager.CheckAchievment);

        // A match's conditions come from its mode's listener; the match's Game and ScoreSetter join
        // the interface, and each GameMode takes its listener from modeAchievementListeners.
        achievementListenerInterface = holder.AddComponent<AchievementListenerInterface>();
        // The mode index given to RootType matches each listener's place in the list at 289: Arena
        // at 0 gets no root type here, then IO at 1, Mining at 2, HRS at 3 and IOHR at 4.
        AchievementListener_IO io = Content.Asset<AchievementListener_IO>("SoloIOAchievements");
        io.killEnemy = RootType(1, "Kills");
        io.finishGameAtFirst = RootType(1, "Wins");
        AchievementListener_Mining mining = Content.Asset<AchievementListener_Mining>("SoloMiningAchievements");
        mining.kill3EnemyWithoutDie = RootType(2, "Kills");
        mining.finishGameAtFirst = RootType(2, "Wins");
        mining.destroyLode = RootType(2, "Lodes");
        mining.destroy5Lode = RootType(2, "FiveLodes");
        AchievementListener_HRS hrs = Content.Asset<AchievementListener_HRS>("BossHRSAchievements");
        hrs.killBoss = RootType(3, "Wins");
        AchievementListener_IOHR iohr = Content.Asset<AchievementListener_IOHR>("TeamIOHRAchievements");
        iohr.killEnemy = RootType(4, "Kills");
        iohr.finishTheGameAtFirstPlace = RootType(4, "Wins");
        iohr.doNotDieFor90Seconds = RootType(4, "Survive");
        modeAchievementListeners.AddRange(new AchievementListener[] { Content.Asset<AchievementListener_Arena>("SoloArenaAchievements"), io, mining, hrs, iohr });
        // Every listener raises the one shared achievementConditionOccured, which goes to the
        // manager; the manager counts for whichever mode is active.
        foreach (AchievementListener listener in modeAchievementListeners)
        {
            listener.conditionOccured = achievementConditionOccured;
        }

        // The achievements newly earned in a match, which the game end shows one by one (the
        // match builder calls OnRewardStage); their rewards are paid when collected on their card.
        // The panel is the game stage's, so it hears of them in a match only; each match opens it
        // again after its last achievement closed it.
        GameObject newAchievements = Child(gameStage.gameObject, "NewAchievements", typeof(RectTransform));
        achievementDisplayer = newAchievements.AddComponent<AchievementDisplayer>();
        achievementDisplayer.achievementData = c.achievementData;
        achievementDisplayer.description = Child(newAchievements, "Description", typeof(RectTransform)).AddComponent<Text>();
        // The description and the rewards area both start hidden.
        achievementDisplayer.description.gameObject.SetActive(false);
        achievementDisplayer.rewardParent = Child(newAchievements, "Rewards", typeof(RectTransform)).transform;
        achievementDisplayer.rewardParent.gameObject.SetActive(false);
        // The reward template is a row with a RewardName Text child, created anew by this method.
        achievementDisplayer.achievementRewardUIObject = new GameObject("AchievementReward", typeof(RectTransform));
        Child(achievementDisplayer.achievementRewardUIObject, "RewardName", typeof(RectTransform)).AddComponent<Text>();
        Engine.KeepOutsideScene(achievementDisplayer.achievementRewardUIObject);
        Button next = Child(newAchievements, "NextAchievement", typeof(RectTransform)).AddComponent<Button>();
        // Each Next press asks the displayer for the next queued achievement.
        next.onClick.AddPersistentListener((UnityAction)achievementDisplayer.ShowAchievement);
        GameEventListener_Achievement gained = newAchievements.AddComponent<GameEventListener_Achievement>();
        gained.Event = achievementGained;
        // The manager's achievementGained event reaches the displayer through this component's
        // Response.
        gained.Response.AddPersistentListener((UnityAction<Achievement>)achievementDisplayer.NewAchievement);
        Listen(setGame, () => newAchievements.SetActive(true));
    }

    /// <summary>
    /// Returns the root's own type StringVariable, so a listener field and the root share one
    /// instance; for example, RootType(2, "Lodes") gives mode 2's Lodes root type. If no root has
    /// that type, Find gives null and reading .type throws.
    /// </summary>
    private StringVariable RootType(int mode, string type)
    {
        return content.achievementData.modes[mode].roots.Find(r => r.type.value == type).type;
    }

    /// <summary>A mode button prefab of the achievement screen, its ready flag hidden.</summary>
    private GameObject AchievementModeButtonPrefab()
    {
        GameObject slot = new GameObject("AchievementModeSlot", typeof(RectTransform));
        Engine.KeepOutsideScene(slot);
        AchievementModeButton modeButton = slot.AddComponent<AchievementModeButton>();
        // Each mode button raises achievementModeSelected and checkAchievements, so browsing a
        // mode also rechecks and stores.
        modeButton.modeSelected = achievementModeSelected;
        modeButton.checkAchievement = checkAchievements;
        GameObject buttonObject = Child(slot, "AchievementMode", typeof(RectTransform));
        modeButton.button = buttonObject.AddComponent<Button>();
        modeButton.button.image = buttonObject.AddComponent<Image>();
        // The button's click goes to the slot's AchievementModeButton, not straight to an event.
        modeButton.button.onClick.AddPersistentListener((UnityAction)modeButton.OnButtonDown);
        modeButton.text = Child(slot, "ModeName", typeof(RectTransform)).AddComponent<TextMeshProUGUI>();
        modeButton.warningImage = Child(slot, "Ready", typeof(RectTransform));
        modeButton.warningImage.AddComponent<TextMeshProUGUI>().text = "Tier ready";
        // The "Tier ready" flag starts hidden in the template.
        modeButton.warningImage.SetActive(false);
        return slot;
    }

    /// <summary>A root's card prefab: condition, progress, reward labels and the collect button.</summary>
    private GameObject AchievementCardPrefab()
    {
        GameObject card = new GameObject("AchievementCard", typeof(RectTransform));
        Engine.KeepOutsideScene(card);
        AchievementDisplayerSetter setter = card.AddComponent<AchievementDisplayerSetter>();
        setter.onRewardCollected = achievementRewardCollected;
        setter.onCountableGained = achievementCountableGained;
        setter.onSkinGained = skinGained;
        setter.onTitleGained = titleGained;
        setter.modeConditionText = Child(card, "Condition", typeof(RectTransform)).AddComponent<TextMeshProUGUI>();
        setter.slider = Child(card, "Progress", typeof(RectTransform)).AddComponent<Slider>();
        setter.currentScoreText = Child(card, "Score", typeof(RectTransform)).AddComponent<TextMeshProUGUI>();
        setter.requiredScoreText = Child(card, "Required", typeof(RectTransform)).AddComponent<TextMeshProUGUI>();
        // Two reward labels are made, each named "Reward".
        for (int i = 0; i < 2; i++)
        {
            setter.rewardTexts.Add(Child(card, "Reward", typeof(RectTransform)).AddComponent<TextMeshProUGUI>());
        }
        setter.collectButton = Child(card, "Collect", typeof(RectTransform)).AddComponent<Button>();
        // The collect button calls the card's own handler, which holds the reward and gain events
        // set above.
        setter.collectButton.onClick.AddPersistentListener((UnityAction)setter.OnRewardCollected);
        setter.completedImage = Child(card, "Completed", typeof(RectTransform)).AddComponent<Image>();
        setter.completedImage.gameObject.AddComponent<TextMeshProUGUI>().text = "All tiers collected";
        // The "All tiers collected" marker starts hidden.
        setter.completedImage.gameObject.SetActive(false);
        return card;
    }
}
