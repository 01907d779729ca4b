/*
 * Builds the whole shared data set in one constructor from ScriptableObject instances created at
 * run time, so nothing is loaded from disk. Text makes the name assets; Item, MakeSkin and
 * MakeTitle build collectables keyed by those names; the constructor then places them in the
 * master data, the starting inventory, the achievement list and the shop. Each helper call creates
 * a new asset, so two Text calls with one string give two distinct objects, and code that must
 * match a name reuses the field instead. The constructor's order matters, since every list is
 * filled from fields assigned above it.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// The data assets that the scene's objects share, in their plainest working form. Names and
/// types are StringVariable assets compared by reference, so each exists once.
/// </summary>
public class Content
{
    /// <summary>
    /// Item names; each also serves as the collectableType, asset name and idNo of the matching
    /// Countable, so goldItem's idNo is Gold.
    /// </summary>
    public readonly StringVariable gold, essence, experience, potion, shield;
    /// <summary>
    /// Skin slot types: every skin and skin root is keyed by one of these two assets.
    /// </summary>
    public readonly StringVariable bodyType, weaponType;
    /// <summary>
    /// Element names; GameScene reuses them for element level tracks, the staff's essences, and the
    /// prefab fields WirePrefab fills by element name.
    /// </summary>
    public readonly StringVariable earth, fire, water, wind;
    /// <summary>
    /// Shop offer types: Offer stamps one of these on each entry, Countable for item offers and
    /// Skin for skin offers.
    /// </summary>
    public readonly StringVariable shopCountableType, shopSkinType;
    /// <summary>
    /// Player keys, each a StringVariable whose value is its own text, for example levelKey holds
    /// PlayerLevel.
    /// </summary>
    public readonly StringVariable titleKey, nameKey, bodySkinKey, weaponSkinKey, elementKey, levelKey;
    /// <summary>
    /// The Ranked mode's name; it gets an achievement entry with no roots and is kept out of
    /// modeNames.
    /// </summary>
    public readonly StringVariable ranked;

    /// <summary>
    /// Built by Item with a count of one; experience is the one with showInInventory false.
    /// </summary>
    public readonly Countable goldItem, essenceItem, experienceItem, potionItem, shieldItem;
    /// <summary>
    /// Two skins for each slot; the first of each pair is the default that the human profile and
    /// every player kind wear.
    /// </summary>
    public readonly Skin bodyDefault, bodyKnight, weaponDefault, weaponAxe;
    /// <summary>
    /// Every player kind GameScene builds wears rookie.
    /// </summary>
    public readonly Title rookie, champion;
    /// <summary>
    /// Shared by all nine collectables and both titles, so changing its colour changes every one of
    /// them.
    /// </summary>
    public readonly ColorVariable plainColor;

    /// <summary>
    /// The master lists of countables, skin roots and titles; GameScene later adds its haste and
    /// thorns items to the countables.
    /// </summary>
    public readonly CollectableGameData allData;
    public readonly Inventory inventory;
    public readonly AchievementData achievementData;
    /// <summary>
    /// Filled in the same order as the modes array; GameScene's Mode looks a name up here by value,
    /// so a mode not listed here gets no name.
    /// </summary>
    public readonly List<StringVariable> modeNames = new List<StringVariable>();
    /// <summary>
    /// The main level track: thresholds of 100, 200, 300, 400 and 500 points.
    /// </summary>
    public readonly LevelData levels;
    /// <summary>
    /// A single embargo, at level 3, tied to the BossDefeated event name.
    /// </summary>
    public readonly LevelEmbargos embargos;
    /// <summary>
    /// allShopData holds every offer built below; currentShopList is created without any.
    /// </summary>
    public readonly ShopData allShopData, currentShopList;
    public readonly PlayerProfile humanProfile;
    public readonly ActiveSkillsPack earthSkills, fireSkills, waterSkills, windSkills;
    /// <summary>
    /// Set to 3600 in the constructor.
    /// </summary>
    public readonly FloatVariable shopRefreshTime;

    /// <summary>
    /// Order matters here: names come first, then the items and skins that take them as types, then
    /// the lists and offers that hold those items; a field read before it is assigned would still
    /// be null.
    /// </summary>
    public Content()
    {
        gold = Text("Gold");
        essence = Text("Essence");
        experience = Text("Experience");
        potion = Text("Potion");
        shield = Text("Shield");
        bodyType = Text("Body");
        weaponType = Text("Weapon");
        earth = Text("Earth");
        fire = Text("Fire");
        water = Text("Water");
        wind = Text("Wind");
        shopCountableType = Text("Countable");
        shopSkinType = Text("Skin");
        titleKey = Text("PlayerTitle");
        nameKey = Text("PlayerName");
        bodySkinKey = Text("PlayerBodySkin");
        weaponSkinKey = Text("PlayerWeaponSkin");
        elementKey = Text("PlayerElement");
        levelKey = Text("PlayerLevel");

        // Each Item call makes a Countable of count one; potion and shield are Buffer kinds, the
        // rest Countable.
        goldItem = Item(gold, InventoryItemType.Countable, true);
        essenceItem = Item(essence, InventoryItemType.Countable, true);
        experienceItem = Item(experience, InventoryItemType.Countable, false);
        potionItem = Item(potion, InventoryItemType.Buffer, true);
        shieldItem = Item(shield, InventoryItemType.Buffer, true);

        // Each skin's asset name, idNo and skinName are the given string, for example Knight, and
        // its type ties it to its root.
        bodyDefault = MakeSkin(bodyType, "Plain");
        bodyKnight = MakeSkin(bodyType, "Knight");
        weaponDefault = MakeSkin(weaponType, "Stick");
        weaponAxe = MakeSkin(weaponType, "Axe");

        // MakeTitle also builds each title's badge and in-match objects, so both titles exist as
        // templates from here on.
        rookie = MakeTitle("Rookie");
        champion = MakeTitle("Champion");

        // The colour the displayers paint names with.
        plainColor = Asset<ColorVariable>("PlainColor");
        plainColor.color = Color.white;
        // Replaces the separate colour asset Item or nothing gave each collectable, so all nine
        // share plainColor.
        foreach (Collectable item in new Collectable[] { goldItem, essenceItem, experienceItem, potionItem, shieldItem, bodyDefault, bodyKnight, weaponDefault, weaponAxe })
        {
            item.displayColor = plainColor;
        }
        rookie.titleColor = plainColor;
        champion.titleColor = plainColor;

        allData = Asset<CollectableGameData>("AllData");
        allData.countables.AddRange(new[] { goldItem, essenceItem, experienceItem, potionItem, shieldItem });
        // Root makes a new SkinRoot on every call, so allData and the inventory hold separate root
        // objects that list the same skin assets.
        allData.skinRoots.Add(Root(bodyType, bodyDefault, bodyKnight));
        allData.skinRoots.Add(Root(weaponType, weaponDefault, weaponAxe));
        allData.titles.AddRange(new[] { rookie, champion });

        // The player's inventory starts as the asset does in the editor: every skin root with its
        // default skin first, which first login keeps.
        inventory = Asset<Inventory>("PlayerInventory");
        inventory.skinRoots.Add(Root(bodyType, bodyDefault, bodyKnight));
        inventory.skinRoots.Add(Root(weaponType, weaponDefault, weaponAxe));

        // A mode's roots are the conditions its achievement listener raises: the arena's listener
        // counts none, and the ranked match is an arena match.
        achievementData = Asset<AchievementData>("AchievementData");
        // roots[i] belongs to modes[i], so both arrays must stay the same length and order; for
        // example Solo_Mining, at index 2, gets Kills, Wins, Lodes and FiveLodes.
        string[][] roots = { new string[0], new[] { "Kills", "Wins" }, new[] { "Kills", "Wins", "Lodes", "FiveLodes" }, new[] { "Wins" }, new[] { "Kills", "Wins", "Survive" } };
        string[] modes = { "Solo_Arena", "Solo_IO", "Solo_Mining", "Boss_HRS", "Team_IOHR" };
        for (int i = 0; i < modes.Length; i++)
        {
            // A new name asset per mode, added to modeNames so the match code can find the mode by
            // its text.
            StringVariable modeName = Text(modes[i]);
            modeNames.Add(modeName);
            // Underscores become spaces in the display name, so Solo_Arena shows as Solo Arena.
            ModeAchievements achievements = new ModeAchievements { modeName = modeName, modeDisplayName = modes[i].Replace('_', ' '), roots = new List<AchievementRoot>() };
            foreach (string type in roots[i])
            {
                // Each root gets its own Text, so the Kills of two modes are two separate name
                // assets with the same value.
                achievements.roots.Add(AchievementRoot(Text(type)));
            }
            achievementData.modes.Add(achievements);
        }
        ranked = Text("Ranked");
        // Added after the loop, so Ranked is the last mode entry and has no matching item in
        // modeNames.
        achievementData.modes.Add(new ModeAchievements { modeName = ranked, modeDisplayName = "Ranked", roots = new List<AchievementRoot>() });

        levels = new LevelData { elementName = Text("Main"), levelPoints = new List<int> { 100, 200, 300, 400, 500 } };
        embargos = new LevelEmbargos { levelEmbargo = new List<LevelEmbargo> { new LevelEmbargo { level = 3, eventName = "BossDefeated" } } };

        allShopData = Asset<ShopData>("AllShopData");
        // Offer takes an id, a shop type, a gold cost and a market rate; potions cost 50 gold at
        // rate 3, essence 80 at rate 2.
        ShopItem_Countable potionOffer = Offer<ShopItem_Countable>("PotionOffer", shopCountableType, 50, 3f);
        potionOffer.countable = potionItem;
        ShopItem_Countable essenceOffer = Offer<ShopItem_Countable>("EssenceOffer", shopCountableType, 80, 2f);
        essenceOffer.countable = essenceItem;
        // The one skin offer sells the Knight body skin for 200 gold at rate 1.
        ShopItem_Skin knightOffer = Offer<ShopItem_Skin>("KnightOffer", shopSkinType, 200, 1f);
        knightOffer.skin = bodyKnight;
        allShopData.countableData.AddRange(new[] { potionOffer, essenceOffer });
        allShopData.skinData.Add(knightOffer);
        currentShopList = Asset<ShopData>("CurrentShopList");
        shopRefreshTime = Asset<FloatVariable>("ShopRefreshTime");
        shopRefreshTime.value = 3600f;

        // The human starts with the default body and weapon skins and the weapon slot type; its
        // title and element are not set here.
        humanProfile = Asset<PlayerProfile>("HumanProfile");
        humanProfile.name = "Player";
        humanProfile.weaponType = weaponType;
        humanProfile.bodySkin = bodyDefault;
        humanProfile.weaponSkin = weaponDefault;

        // One active skill pack for each element, picked by the element the player chooses.
        earthSkills = Asset<ActiveSkillsPack>("EarthSkills");
        fireSkills = Asset<ActiveSkillsPack>("FireSkills");
        waterSkills = Asset<ActiveSkillsPack>("WaterSkills");
        windSkills = Asset<ActiveSkillsPack>("WindSkills");
    }

    /// <summary>
    /// Creates a fresh instance on every call and sets only its object name; callers must keep the
    /// returned reference for anything to share it.
    /// </summary>
    public static T Asset<T>(string name) where T : ScriptableObject
    {
        T asset = ScriptableObject.CreateInstance<T>();
        asset.name = name;
        return asset;
    }

    /// <summary>
    /// The asset's name, value and defaultValue are all the given string, so Text("Gold") gives an
    /// asset named Gold whose value is Gold.
    /// </summary>
    public static StringVariable Text(string value)
    {
        StringVariable variable = Asset<StringVariable>(value);
        variable.value = value;
        variable.defaultValue = value;
        return variable;
    }

    /// <summary>
    /// Builds a stackable stack of one, with the type's value as its asset name, idNo and
    /// description and a sprite named after it; its display colour is a new per-item asset unless
    /// the caller replaces it, as the constructor does.
    /// </summary>
    public static Countable Item(StringVariable type, InventoryItemType itemType, bool showInInventory)
    {
        Countable item = Asset<Countable>(type.value);
        item.collectableType = type;
        item.idNo = type.value;
        item.itemType = itemType;
        item.sprite = new Sprite { name = type.value + "Icon" };
        item.description = type.value;
        item.displayColor = Asset<ColorVariable>(type.value + "Colour");
        item.stackable = true;
        item.showInInventory = showInInventory;
        item.count = 1;
        return item;
    }

    /// <summary>
    /// The icon also serves as the skin's bird's-eye image, and type is stored both as the
    /// collectable type and as the skin type.
    /// </summary>
    private static Skin MakeSkin(StringVariable type, string name)
    {
        Skin skin = Asset<Skin>(name);
        skin.collectableType = type;
        skin.idNo = name;
        skin.skinType = type;
        skin.skinName = name;
        skin.sprite = new Sprite { name = name + "Icon" };
        skin.skinBirdviewImage = skin.sprite;
        return skin;
    }

    /// <summary>
    /// Each title gets its own name asset from Text, and two GameObjects that are passed to
    /// Engine.KeepOutsideScene like every template built here.
    /// </summary>
    private static Title MakeTitle(string name)
    {
        Title title = Asset<Title>(name);
        title.title = Text(name);
        // The title's badge on a menu: a prefab holding its name.
        title.titleCanvasObject = new GameObject(name + "Badge", typeof(RectTransform));
        Engine.KeepOutsideScene(title.titleCanvasObject);
        title.titleCanvasObject.AddComponent<TextMeshProUGUI>().text = name;
        // The title over its wearer in a match.
        title.titleObject = new GameObject(name + "Title");
        Engine.KeepOutsideScene(title.titleObject);
        title.titleObject.AddComponent<TextMeshPro>().text = name;
        return title;
    }

    /// <summary>A shop table entry that costs gold.</summary>
    private T Offer<T>(string id, StringVariable type, int goldCost, float rate) where T : ShopItem
    {
        T offer = Asset<T>(id);
        offer.idNo = id;
        offer.type = type;
        // Every offer requires level 1.
        offer.requirement = new Requirement { levelRequirement = 1 };
        // The price is a new gold Countable whose count is the cost, for example 50 for the potion
        // offer; it reuses the gold name asset, so it carries the same type as goldItem.
        Countable cost = Item(gold, InventoryItemType.Countable, true);
        cost.count = goldCost;
        offer.costs.Add(cost);
        offer.marketOccureRate = rate;
        return offer;
    }

    /// <summary>
    /// Skins keep the order given, so the first argument becomes the root's first skin.
    /// </summary>
    private static SkinRoot Root(StringVariable type, params Skin[] skins)
    {
        SkinRoot root = new SkinRoot(type);
        root.skins.AddRange(skins);
        return root;
    }

    /// <summary>
    /// The asset is named after the type's value, for example Kills.
    /// </summary>
    private static AchievementRoot AchievementRoot(StringVariable type)
    {
        AchievementRoot root = Asset<AchievementRoot>(type.value);
        root.type = type;
        return root;
    }
}
