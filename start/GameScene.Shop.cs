/*
 * Builds the rotating shop's logic under one ShopLogic object, the shop and gladiator pages in the
 * menu, and the event chain between them. One list object, content.currentShopList, is shared by
 * the list creator, the storer and the shop setter, so a new roll is the same object that gets
 * saved and shown. The three offer row templates are built once and shared by both pages.
 * Purchases go back to the inventory through spendCountable and countableBought.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The shop. On login and on the console's Refresh_Shop the shop timer's refreshShopPage checks the
/// shop cooldown (an EventTimer kept in the preferences): once it has passed, and whenever it ends
/// while the game runs, the cooldown starts again and a new list is rolled from the table for the
/// player's level and stored; otherwise the list loaded from the last run shows. Each offer is a
/// row with a Buy button. The gladiator counter beside it sells a fixed list of skins and titles.
/// </summary>
public partial class GameScene
{
    public ShopListCreator shopListCreator;
    public ShopSetter shopSetter;
    public ShopListStorer shopListStorer;
    public EventTimer shopCooldown;
    public EventTimerManager eventTimerManager;
    public ShopActiveTimer shopActiveTimer;
    public GladiatorShopSetter gladiatorShop;
    public GameObject shopPanel, gladiatorPanel;

    public readonly GameEvent onShopDataReady = Event("OnShopDataReady"), onNewShopListCreated = Event("OnNewShopListCreated"),
        shopCooldownFinished = Event("ShopCooldownFinished"), shopStillCooldown = Event("ShopStillCooldown"),
        shopCooldownStarted = Event("ShopCooldownStarted");
    public readonly GameEvent_Countable spendCountable = Content.Asset<GameEvent_Countable>("SpendCountable"),
        countableBought = Content.Asset<GameEvent_Countable>("CountableBought");

    private void BuildShop()
    {
        Content c = content;
        GameObject menu = menuStage.gameObject;
        GameObject logic = Child(managers, "ShopLogic");

        eventTimerManager = logic.AddComponent<EventTimerManager>();
        shopCooldown = logic.AddComponent<EventTimer>();
        shopCooldown.searchKey = "Shop";
        // The cooldown's length comes from content.shopRefreshTime, and its "Shop" key is what the
        // timer manager stores it under.
        shopCooldown.cooldownTime = c.shopRefreshTime.value;
        shopCooldown.eventTimerManager = eventTimerManager;
        shopCooldown.onCooldownFinished = shopCooldownFinished;
        shopCooldown.onStillCooldown = shopStillCooldown;
        shopCooldown.onCooldownStarted = shopCooldownStarted;

        // Below level 2 the shop sells potions; from level 2 on, essence and the knight skin.
        ShopData starter = Content.Asset<ShopData>("StarterShop");
        // Offers are taken from allShopData by idNo, so the level lists hold the same offer
        // objects as the full table.
        starter.countableData.Add(c.allShopData.countableData.Find(o => o.idNo == "PotionOffer"));
        ShopData veteran = Content.Asset<ShopData>("VeteranShop");
        veteran.countableData.Add(c.allShopData.countableData.Find(o => o.idNo == "EssenceOffer"));
        veteran.skinData.Add(c.allShopData.skinData.Find(o => o.idNo == "KnightOffer"));

        shopListCreator = logic.AddComponent<ShopListCreator>();
        shopListCreator.levelShopDatas.Add(new ShopDataForLevel { shopData = starter, levelBorder = 2, compareCondition = CompareCondition.Lower });
        shopListCreator.levelShopDatas.Add(new ShopDataForLevel { shopData = veteran, levelBorder = 2, compareCondition = CompareCondition.GreaterEqual });
        // Each rolled list holds three items.
        shopListCreator.shopItemCount = 3;
        shopListCreator.onShopDataReady = onShopDataReady;
        shopListCreator.onNewShopListCreated = onNewShopListCreated;
        shopListCreator.currentList = c.currentShopList;
        // The creator reads the level through mainLevelSetter's currentLevel when choosing between
        // the two level entries.
        shopListCreator.mainLevel = mainLevelSetter.currentLevel;

        shopListStorer = logic.AddComponent<ShopListStorer>();
        shopListStorer.currentList = c.currentShopList;
        // The storer saves to the path that shopFiller uses for the current shop list.
        shopListStorer.currentShopPath = shopFiller.currentShopPath;

        GameObject splitter = new GameObject("Splitter", typeof(RectTransform));
        Engine.KeepOutsideScene(splitter);
        // Each row type gets the shared parts from ShopOfferRow, plus its own: an icon and amount
        // for countables, an image and a feature label for skins, a badge parent and a feature
        // label for titles.
        ShopDisplayer_Countable countableRow = ShopOfferRow<ShopDisplayer_Countable>("CountableOffer");
        countableRow.itemSprite = Child(countableRow.gameObject, "Icon", typeof(RectTransform)).AddComponent<Image>();
        countableRow.description = ShopLabel(countableRow.gameObject, "Description");
        countableRow.countText = ShopLabel(countableRow.gameObject, "Amount");
        // Buying a countable raises countableBought, which 499 routes to the inventory.
        countableRow.countableGained = countableBought;
        ShopDisplayer_Skin skinRow = ShopOfferRow<ShopDisplayer_Skin>("SkinOffer");
        skinRow.skinBirdviewImage = Child(skinRow.gameObject, "Birdview", typeof(RectTransform)).AddComponent<Image>();
        skinRow.skinCollected = skinGained;
        skinRow.skinFeatures.Add(ShopLabel(skinRow.gameObject, "SkinFeature"));
        ShopDisplayer_Title titleRow = ShopOfferRow<ShopDisplayer_Title>("TitleOffer");
        titleRow.titleParent = Child(titleRow.gameObject, "Badge", typeof(RectTransform)).transform;
        titleRow.titleCollected = titleGained;
        titleRow.titleFeatures.Add(ShopLabel(titleRow.gameObject, "TitleFeature"));

        // The shop page, opened from the menu.
        shopPanel = Child(menu, "ShopPanel", typeof(RectTransform));
        shopPanel.SetActive(false);
        ShopPanelButton(menu, "Shop", shopPanel, true);
        ShopPanelButton(shopPanel, "CloseShop", shopPanel, false);
        // The refresh countdown lives on the shop page and reads the same EventTimer as the shop
        // logic.
        shopActiveTimer = shopPanel.AddComponent<ShopActiveTimer>();
        shopActiveTimer.shopTimer = shopCooldown;
        shopActiveTimer.timerText = ShopLabel(shopPanel, "RefreshTimer");

        shopSetter = logic.AddComponent<ShopSetter>();
        shopSetter.levelSetter = mainLevelSetter;
        shopSetter.inventorySetter = inventorySetter;
        shopSetter.parentObject = Child(shopPanel, "Offers", typeof(RectTransform));
        shopSetter.shopDisplayer_Countable = countableRow.gameObject;
        shopSetter.shopDisplayer_Skin = skinRow.gameObject;
        shopSetter.shopDisplayer_Title = titleRow.gameObject;
        shopSetter.splitter = splitter;
        shopSetter.currentList = c.currentShopList;
        // The creator keeps the shop setter, the same one that shows the stored list at 495.
        shopListCreator.shopSetter = shopSetter;

        // The gladiator counter: its rows are made when it is first opened.
        gladiatorPanel = Child(menu, "GladiatorPanel", typeof(RectTransform));
        gladiatorPanel.SetActive(false);
        ShopPanelButton(menu, "Gladiators", gladiatorPanel, true);
        ShopPanelButton(gladiatorPanel, "CloseGladiators", gladiatorPanel, false);
        ShopData gladiatorData = Content.Asset<ShopData>("GladiatorShop");
        // The axe costs 120 gold and needs level 1 plus the champion title; the knight skin costs
        // 150 gold at level 3 with no title; the champion title costs 100 gold at level 1 and has
        // no type.
        ShopItem_Skin axe = ShopOffer<ShopItem_Skin>("GladiatorAxe", c.shopSkinType, 120, 1, c.champion);
        axe.skin = c.weaponAxe;
        ShopItem_Skin knight = ShopOffer<ShopItem_Skin>("GladiatorKnight", c.shopSkinType, 150, 3, null);
        knight.skin = c.bodyKnight;
        ShopItem_Title championTitle = ShopOffer<ShopItem_Title>("GladiatorChampion", null, 100, 1, null);
        championTitle.title = c.champion;
        gladiatorData.skinData.AddRange(new[] { axe, knight });
        gladiatorData.titleData.Add(championTitle);
        gladiatorShop = gladiatorPanel.AddComponent<GladiatorShopSetter>();
        gladiatorShop.levelSetter = mainLevelSetter;
        gladiatorShop.inventorySetter = inventorySetter;
        gladiatorShop.parentObject = Child(gladiatorPanel, "GladiatorOffers", typeof(RectTransform)).transform;
        gladiatorShop.shopData = gladiatorData;
        gladiatorShop.shopDisplayer_Skin = skinRow.gameObject;
        gladiatorShop.shopDisplayer_Title = titleRow.gameObject;
        // Unlike the shop's splitter template, the gladiator splitter is a child of its own page.
        gladiatorShop.splitter = Child(gladiatorPanel, "GladiatorSplitter", typeof(RectTransform));

        // The chain runs refresh, then Initialize; a finished cooldown restarts it; a restart sets
        // the level data, which leads to a new list that is stored and resets the page timer. A
        // cooldown still running only shows the stored list.
        Listen(refreshShopPage, shopCooldown.Initialize);
        Listen(shopCooldownFinished, shopCooldown.StartCooldown);
        Listen(shopCooldownStarted, shopListCreator.SetShopData);
        Listen(onShopDataReady, shopListCreator.CreateNewList);
        Listen(shopStillCooldown, shopSetter.SetShop);
        Listen(onNewShopListCreated, shopListStorer.StoreList);
        Listen(onNewShopListCreated, shopActiveTimer.OnShopPageRefresh);
        // Both rows' costs and bought countables are settled in the inventory.
        Listen(spendCountable, inventorySetter.SpendCountable);
        Listen(countableBought, inventorySetter.AddCountable);
    }

    /// <summary>An offer row prefab, kept outside the scene: names, requirements, one cost and a Buy button.</summary>
    private T ShopOfferRow<T>(string name) where T : ShopDisplayer
    {
        // Each call makes one template row; the generic type decides which displayer component it
        // carries.
        GameObject row = new GameObject(name, typeof(RectTransform));
        Engine.KeepOutsideScene(row);
        T displayer = row.AddComponent<T>();
        displayer.displayerObje = row;
        displayer.itemName = ShopLabel(row, "ItemName");
        displayer.levelRequirement = ShopLabel(row, "LevelRequirement");
        displayer.titleRequirement = ShopLabel(row, "TitleRequirement");
        // One cost label per row.
        displayer.costTexts.Add(ShopLabel(row, "Cost"));
        displayer.spendCountable = spendCountable;
        // The displayer gets green and red as its two highlight colours.
        displayer.green = Color.green;
        displayer.red = Color.red;
        Button buy = Child(row, "Buy", typeof(RectTransform)).AddComponent<Button>();
        // Buy calls the row's own displayer, which raises spendCountable (routed to the inventory
        // at 498).
        buy.onClick.AddPersistentListener((UnityAction)displayer.BuyItem);
        return displayer;
    }

    /// <summary>A gladiator offer costing gold, with its level and title requirement.</summary>
    private T ShopOffer<T>(string id, StringVariable type, int goldCost, int level, Title title) where T : ShopItem
    {
        // Builds one offer: a gold cost and a requirement. For example, "GladiatorKnight" with 150
        // and 3 gets a single cost of 150 gold, level 3, and no title requirement.
        T offer = Content.Asset<T>(id);
        offer.idNo = id;
        offer.type = type;
        offer.requirement = new Requirement { levelRequirement = level, titleRequirement = title };
        // Each offer gets a new cost Countable of its own, so every offer's count is independent.
        Countable cost = Content.Asset<Countable>("Gold");
        cost.collectableType = content.gold;
        cost.count = goldCost;
        offer.costs.Add(cost);
        return offer;
    }

    private static TextMeshProUGUI ShopLabel(GameObject parent, string name)
    {
        return Child(parent, name, typeof(RectTransform)).AddComponent<TextMeshProUGUI>();
    }

    /// <summary>A button that opens or closes a page.</summary>
    private static void ShopPanelButton(GameObject parent, string name, GameObject panel, bool open)
    {
        Button button = Child(parent, name, typeof(RectTransform)).AddComponent<Button>();
        // The lambda captures panel and open, so one helper serves both the open button and the
        // close button.
        button.onClick.AddPersistentListener((UnityAction)(() => panel.SetActive(open)));
    }
}
