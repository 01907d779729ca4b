/*
 * Serializable data for a team's players and each player's setup: controller, race and weapon
 * references, an optional mob name, and pools of skill packs, skins, titles, inventory packs,
 * drops and AIs. Most pools have a flag for random choice. PlayerTypes edits these lists, and
 * WeaponAttacher reads weapon, controller and the skill-pack fields.
 */
using System;
using System.Collections.Generic;


[Serializable]
public class TeamPlayerTypes
{
    /// <summary>
    /// The index here lines up with players[team][index] in WeaponAttacher.
    /// </summary>
    public List<PlayerType> players;
}

[Serializable]
public class PlayerType
{
    public StringVariable controller;
    public StringVariable race;
    public StringVariable weapon;

    [UnityEngine.Header("Mob")]
    public bool useMobName;

    public StringVariable mobName;

    [UnityEngine.Header("Skills")]
    public bool getRandomActiveSkillPack;

    public List<ActiveSkillsPack> activeSkillPacks;
    
    [UnityEngine.Header("Skins")]
    public bool getRandomSkin;

    public List<Skin> weaponSkins;
    public List<Skin> bodySkins;
    [UnityEngine.Header("Titles")]
    public bool getRandomTitle;
    
    public List<Title> titles;
    
    [UnityEngine.Header("Inventory Items")]
    public bool getRandomInventoryItemPack;
    public List<InventoryItemPack> inventoryItemPacks;
    
    [UnityEngine.Header("Drop Utils")]
    [UnityEngine.Tooltip("True olduğunda dropThrower objesi objenin altına eklenecek drop datası da dropThrower'a atanacak")]
    public bool dropThrower;

    public List<Dice_ItemDropData> drops;
    public List<Dice_Int> dropCounts;

    [UnityEngine.Header("AIs")]
    public bool getRandomAI;

    public List<AI> ais;
}

[Serializable]
public class InventoryItemPack
{
    public List<CountableUser> inventoryItems;
    /// <summary>
    /// The constructor sets an empty list, so inventoryItems is not null on a new pack.
    /// </summary>
    public InventoryItemPack()
    {
        inventoryItems=new List<CountableUser>();
    }
}
