using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Boosters and double reward, rewarded ads, ranked, and the exit dialog. The match's parts (game
/// end, rewards, the ranked match, its season's teams and its results) are left to the match: its
/// builder calls boosterManager.DecreaseBoosterCount, modeDoubleRewardAllower.OnGameEnd and
/// rankScoresHolder.OnMatchEnd (through ScoreSetter) from its own game-end events.
/// </summary>
public partial class GameScene
{
    public BoosterManager boosterManager;
    public BoosterDisplayer boosterDisplayer;
    public Countable goldBoosterItem, essenceBoosterItem, lootBoosterItem;
    public ModeDoubleRewardAllower modeDoubleRewardAllower;
    public GameEndAdvertisementBooster gameEndAdBooster;
    public AdvertisementLibraryManager adLibrary;
    public AdvertisementManager adManager;
    public AdvertisementRewardGiver adRewardGiver;
    public AdvertisementButtonActivator adButtonActivator;
    public EventTimer adTimer;
    public Button watchAdButton;
    public PlayerRankSetter rankSetter;
    public RankTeamCreator rankTeamCreator;
    public RankTeamIO rankTeamIO;
    public RankScoresHolder rankScoresHolder;
    public RankScoresIO rankScoresIO;
    public ExitManager exitManager;

    public readonly GameEvent setBoosterDisplayers = Event("SetBoosterDisplayers"), goldBoosterUsed = Event("GoldBoosterUsed"),
        essenceBoosterUsed = Event("EssenceBoosterUsed"), lootBoosterUsed = Event("LootBoosterUsed"),
        doubleRewardActivated = Event("DoubleRewardActivated"), advertisementRewardGained = Event("AdvertisementRewardGained"),
        showAdButton = Event("ShowAdvertisementButton"), canWatchAd = Event("CanWatchAdvertisement"),
        adCooldown = Event("AdvertisementCooldown"), rankChanged = Event("RankChanged"), newSeasonLoaded = Event("NewSeasonLoaded");

    private TextMeshProUGUI rankText, opponentsText, historyText;
    private int firstListeners;

    private void BuildExtras()
    {
        BuildBoosters();
        BuildAds();
        BuildRanked();
        BuildExit();
    }

    /// <summary>
    /// Booster items are consumables: using one (the inventory's use button) raises its event,
    /// which the BoosterManager counts and keeps in PlayerPrefs. The menu shows which are held.
    /// </summary>
    private void BuildBoosters()
    {
        Content c = content;
        goldBoosterItem = BoosterItem("GoldBooster", goldBoosterUsed);
        essenceBoosterItem = BoosterItem("EssenceBooster", essenceBoosterUsed);
        lootBoosterItem = BoosterItem("LootBooster", lootBoosterUsed);
        c.allData.countables.AddRange(new[] { goldBoosterItem, essenceBoosterItem, lootBoosterItem });

        GameObject panel = Child(menuStage.gameObject, "Boosters", typeof(RectTransform));
        boosterDisplayer = panel.AddComponent<BoosterDisplayer>();
        boosterDisplayer.goldBoosterDisplayerObject = Label(panel, "GoldBooster", "Gold booster").gameObject;
        boosterDisplayer.essenceBoosterDisplayerObject = Label(panel, "EssenceBooster", "Essence booster").gameObject;
        boosterDisplayer.lootBoosterDisplayerObject = Label(panel, "LootBooster", "Loot booster").gameObject;
        Listen(setBoosterDisplayers, boosterDisplayer.SetBoosterDisplayers);

        // Its Awake reads the counts and raises setDisplayers, so it comes after that listener.
        boosterManager = Child(managers, "Boosters").AddComponent<BoosterManager>();
        boosterManager.goldBoosterPath = "GoldBoosters";
        boosterManager.essenceBoosterPath = "EssenceBoosters";
        boosterManager.warLootBoosterPath = "WarLootBoosters";
        boosterManager.setDisplayers = setBoosterDisplayers;
        boosterDisplayer.boosterManager = boosterManager;
        boosterManager.ioModeTypes.Add(Mode("Solo_IO"));
        boosterManager.miningModeTypes.Add(Mode("Solo_Mining"));
        boosterManager.iohrModeTypes.Add(Mode("Team_IOHR"));
        Listen(goldBoosterUsed, boosterManager.GoldBoosterActivated);
        Listen(essenceBoosterUsed, boosterManager.EssenceBoosterActivated);
        Listen(lootBoosterUsed, boosterManager.MaterialBoosterActivated);
        Listen(openMode, boosterManager.ModeChanged);
        Listen(doubleRewardActivated, boosterManager.DoubleRewardActivated);

        // The game end's double-reward offer, under the game stage: shown by the allower at game
        // end unless the mode is banned; watching the ad doubles the rewards.
        GameObject gameEnd = Child(gameStage.gameObject, "GameEndOffer", typeof(RectTransform));
        modeDoubleRewardAllower = gameEnd.AddComponent<ModeDoubleRewardAllower>();
        modeDoubleRewardAllower.bannedModes.Add(Mode("Boss_HRS"));
        Button doubleReward = Child(gameEnd, "DoubleReward", typeof(RectTransform)).AddComponent<Button>();
        doubleReward.gameObject.SetActive(false);
        modeDoubleRewardAllower.doubleRewardObje = doubleReward.gameObject;
        Listen(openMode, modeDoubleRewardAllower.OnModeChanged);
        gameEndAdBooster = gameEnd.AddComponent<GameEndAdvertisementBooster>();
        gameEndAdBooster.doubleRewardActivated = doubleRewardActivated;
        gameEndAdBooster.doubleRewardButton = doubleReward.gameObject;
        doubleReward.onClick.AddPersistentListener((UnityAction)gameEndAdBooster.WatchAdvertisement);
    }

    /// <summary>
    /// The menu's ad button: offered on menu entry when its cooldown is over; a finished ad gives
    /// the reward for the player's level and starts the cooldown, kept in PlayerPrefs.
    /// </summary>
    private void BuildAds()
    {
        Content c = content;
        GameObject ads = Child(managers, "Advertisements");
        adLibrary = ads.AddComponent<AdvertisementLibraryManager>();
        gameEndAdBooster.advertisementLibraryManager = adLibrary;

        adManager = ads.AddComponent<AdvertisementManager>();
        adManager.advertisementLibraryManager = adLibrary;
        adManager.advertisementRewardGained = advertisementRewardGained;

        adRewardGiver = ads.AddComponent<AdvertisementRewardGiver>();
        adRewardGiver.mainLevel = mainLevelSetter.currentLevel;
        foreach (Countable reward in new[] { Reward("AdReward1", c.gold, 100), Reward("AdReward2", c.gold, 250), Reward("AdReward3", c.essence, 20) })
        {
            GameEvent rewardEvent = Event(reward.name);
            adRewardGiver.advertisementRewardDatas.Add(rewardEvent);
            Listen(rewardEvent, () => countableGained.Raise(new CountableUser(reward)));
        }
        Listen(advertisementRewardGained, adRewardGiver.RaiseAdvertisementEventByLevel);

        watchAdButton = Child(menuStage.gameObject, "WatchAd", typeof(RectTransform)).AddComponent<Button>();
        watchAdButton.interactable = false;
        watchAdButton.onClick.AddPersistentListener((UnityAction)adManager.WatchAdvertisement);

        adButtonActivator = ads.AddComponent<AdvertisementButtonActivator>();
        adButtonActivator.showButton = showAdButton;
        adButtonActivator.watchAdvertisementButton = watchAdButton;
        Listen(showAdButton, () => watchAdButton.interactable = true);
        Listen(canWatchAd, adButtonActivator.OnCanWatchAdvertisement);
        Listen(adCooldown, adButtonActivator.OnAdvertisementCooldown);
        Listen(adCooldown, () => watchAdButton.interactable = false);

        EventTimerManager timers = ads.AddComponent<EventTimerManager>();
        adTimer = ads.AddComponent<EventTimer>();
        adTimer.searchKey = "Advertisement";
        adTimer.cooldownTime = 1800f;
        adTimer.eventTimerManager = timers;
        adTimer.onCooldownFinished = canWatchAd;
        adTimer.onStillCooldown = adCooldown;
        adTimer.onCooldownStarted = adCooldown;
        Listen(advertisementRewardGained, adTimer.StartCooldown);
        Listen(onAllDataLoaded, adTimer.Initialize);
        Listen(startScene, adButtonActivator.OnMenuSceneActivated);
        Listen(backToMenu, adButtonActivator.OnMenuSceneActivated);
    }

    /// <summary>
    /// The ranked season: the player's league and tier, saved at every move, the bot teams named
    /// for them and saved, and the history of the season's ranked matches, saved after each and
    /// begun afresh with each new season. On the menu the ranked panel plays a ranked match, and
    /// a developer panel moves the rank up and down; a league change starts a new season.
    /// </summary>
    private void BuildRanked()
    {
        GameObject ranked = Child(managers, "Ranked");
        rankSetter = ranked.AddComponent<PlayerRankSetter>();
        rankSetter.playerRankData = new PlayerRankData { league = League.Bronze, tier = 3 };
        rankSetter.rankPath = "/PlayerRank.dat";
        rankSetter.rankChanged = rankChanged;

        NicknamesData nicknames = Content.Asset<NicknamesData>("RankNicknames");
        nicknames.names.AddRange(new[] { "Ash", "Birch", "Cedar", "Elm", "Fir", "Hazel", "Larch", "Maple", "Oak", "Pine", "Rowan", "Yew" });

        rankTeamCreator = ranked.AddComponent<RankTeamCreator>();
        rankTeamCreator.playerRankSetter = rankSetter;
        rankTeamCreator.rankNicknameData = nicknames;
        rankTeamCreator.newSeasonLoaded = newSeasonLoaded;
        rankTeamIO = ranked.AddComponent<RankTeamIO>();
        rankTeamIO.namesPath = "/RankTeams.dat";
        rankTeamIO.playerRankSetter = rankSetter;
        rankTeamIO.rankTeamCreator = rankTeamCreator;

        RankTeamScores scores = Content.Asset<RankTeamScores>("RankTeamScores");
        rankScoresHolder = ranked.AddComponent<RankScoresHolder>();
        rankScoresHolder.rankTeamScores = scores;
        rankScoresIO = ranked.AddComponent<RankScoresIO>();
        rankScoresIO.scoresPath = "/RankScores.dat";
        rankScoresIO.rankTeamScores = scores;
        rankTeamCreator.EOnNewSeason += rankScoresHolder.OnNewSeason;
        rankScoresHolder.EOnNewScoreAdded += rankScoresIO.OnSaveScoresData;

        // A first login saves the first rank, names the first season's teams and begins their
        // history, and every login loads them, before the storers and loaders report: all data
        // is in place at onAllDataLoaded.
        ListenFirst(onFirstLogin, rankSetter.SavePlayerRank);
        ListenFirst(onFirstLogin, rankTeamCreator.OnNewSeason);
        ListenFirst(onFirstLogin, rankScoresIO.OnSaveScoresData);
        ListenFirst(loadData, rankSetter.LoadPlayerRank);
        ListenFirst(loadData, rankTeamIO.LoadRankTeamsData);
        ListenFirst(loadData, rankScoresIO.OnLoadScoresData);
        Listen(rankChanged, rankTeamCreator.OnNewSeason);
        Listen(rankChanged, rankScoresIO.OnSaveScoresData);
        Listen(onAllDataLoaded, ShowRank);
        Listen(backToMenu, ShowRank);

        GameObject panel = Child(menuStage.gameObject, "Ranked", typeof(RectTransform));
        rankText = Label(panel, "Rank", "");
        opponentsText = Label(panel, "Opponents", "");
        historyText = Label(panel, "RankHistory", "");
        Button play = Child(panel, "PlayRanked", typeof(RectTransform)).AddComponent<Button>();
        play.onClick.AddPersistentListener((UnityAction)(() => rankedMode.playerTypes.teams = rankTeamIO.currentSeasonTeams.teams));
        play.onClick.AddPersistentListener((UnityAction)(() => openMode.Raise(content.ranked)));
        play.onClick.AddPersistentListener((UnityAction)setGame.Raise);
        RankButton(panel, "RankUp", rankSetter.IncreaseRank);
        RankButton(panel, "RankDown", rankSetter.DecreaseRank);
    }

    private void BuildExit()
    {
        GameObject dialog = Child(canvas, "ExitDialog", typeof(RectTransform));
        Label(dialog, "ExitQuestion", "Leave the game?");
        exitManager = managers.AddComponent<ExitManager>();
        exitManager.exitDialog = dialog;
        Child(dialog, "Leave", typeof(RectTransform)).AddComponent<Button>().onClick.AddPersistentListener((UnityAction)exitManager.LeaveGame);
        Child(dialog, "Stay", typeof(RectTransform)).AddComponent<Button>().onClick.AddPersistentListener((UnityAction)(() => dialog.SetActive(false)));
        dialog.SetActive(false);
    }

    /// <summary>The league and tier, and the first player of each bot team.</summary>
    private void ShowRank()
    {
        rankText.text = rankSetter.playerRankData.league + " " + rankSetter.playerRankData.tier;
        List<string> names = new List<string>();
        for (int i = 1; i < rankTeamIO.currentSeasonTeams.teams.Count; i++)
        {
            names.Add(rankTeamIO.currentSeasonTeams.teams[i].players[0].mobName.value);
        }
        opponentsText.text = string.Join(", ", names);
        List<string> history = new List<string>();
        foreach (RankPlayerScore player in rankScoresHolder.rankTeamScores.playerScores)
        {
            for (int i = 0; i < player.matchRanks.Count; i++)
            {
                history.Add(player.playerName.value + " " + player.matchRanks[i] + ":" + player.matchScores[i]);
            }
        }
        historyText.text = string.Join(", ", history);
    }

    /// <summary>A listener placed before the ones built so far, as the scene orders its objects.</summary>
    private void ListenFirst(GameEvent gameEvent, UnityAction response)
    {
        Listen(gameEvent, response);
        managers.transform.GetChild(managers.transform.childCount - 1).SetSiblingIndex(firstListeners++);
    }

    private void RankButton(GameObject panel, string name, UnityAction move)
    {
        Button button = Child(panel, name, typeof(RectTransform)).AddComponent<Button>();
        button.onClick.AddPersistentListener(move);
        button.onClick.AddPersistentListener((UnityAction)rankSetter.SavePlayerRank);
        button.onClick.AddPersistentListener((UnityAction)ShowRank);
    }

    private StringVariable Mode(string name)
    {
        return content.modeNames.Find(m => m.value == name);
    }

    private static TextMeshProUGUI Label(GameObject parent, string name, string text)
    {
        TextMeshProUGUI label = Child(parent, name, typeof(RectTransform)).AddComponent<TextMeshProUGUI>();
        label.text = text;
        return label;
    }

    private Countable BoosterItem(string name, GameEvent used)
    {
        Countable item = Reward(name, Content.Text(name), 1);
        item.itemType = InventoryItemType.Consumable;
        item.onConsumeEvent = used;
        return item;
    }

    private Countable Reward(string name, StringVariable type, int count)
    {
        Countable item = Content.Asset<Countable>(name);
        item.collectableType = type;
        item.idNo = type.value;
        item.itemType = InventoryItemType.Countable;
        item.sprite = new Sprite { name = type.value + "Icon" };
        item.description = type.value;
        item.displayColor = content.plainColor;
        item.stackable = true;
        item.showInInventory = true;
        item.count = count;
        return item;
    }
}
