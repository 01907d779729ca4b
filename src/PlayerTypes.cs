/*
 * An asset that holds replacement values and a list of teams of PlayerType entries. Its
 * context-menu commands copy those values into a slice of one team's players. Every player command
 * works on teams[teamNo].players from beginIndex to endIndex inclusive, so those three fields pick
 * the target before a command runs. The skin and skill-pack commands change only players whose
 * weapon equals weaponType. AddCountables instead builds entries into this asset's own drops list,
 * which ChangePlayerDrops can then copy onto players.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/GameModeUtils/PlayerType")]
public class PlayerTypes : ScriptableObject
{
    public int teamNo;
    /// <summary>
    /// Inclusive range: begin 2 and end 4 touches players 2, 3 and 4. endIndex must be below the
    /// team's player count, or the list indexer throws.
    /// </summary>
    public int beginIndex, endIndex;

    [Header("Change Player Name Properties")]
    public StringVariable newName;

    [Header("Skin Changes")]
    [Tooltip("Tüm skin değişimleri weaponType'ı üzerinden yapılıyor")]
    public StringVariable weaponType;
    public bool getRandomSkin;
    public List<Skin> newWeaponSkins;
    public List<Skin> newBodySkins;

    [Header("Title Changes")]
    public bool getRandomTitle;
    public List<Title> newTitles;

    [Header("ActiveSkillPack Changes")]
    public List<ActiveSkillsPack> activeSkillPacks;


    [Header("AI Changes")]
    public bool getRandomAI;
    public List<AI> newAIs;

    [Header("Drop Changes")]

    [Header("Add Drops To Drop List")]
    public List<Countable> countables;
    
    public bool dropThrower;  
    public List<Dice_Int> dropCounts;
    public List<Dice_ItemDropData> drops;
    
    [Header("Teams")]
    [SerializeField]
    public List<TeamPlayerTypes> teams;

    /// <summary>
    /// Scratch reference reused by AddCountables while it builds each entry.
    /// </summary>
    private Dice_ItemDropData currentDropData;

    [ContextMenu("Change Titles - Begin-End")]
    public void ChangeTitles()
    {
        for (int i = beginIndex; i <= endIndex; i++)
        {
            // Each player gets a new list, so earlier titles are dropped, not merged.
            // getRandomTitle is copied inside the inner loop, so an empty newTitles leaves that
            // flag unchanged.
            teams[teamNo].players[i].titles = new List<Title>();

            for (int j = 0; j < newTitles.Count; j++)
            {
                teams[teamNo].players[i].getRandomTitle = getRandomTitle;
                teams[teamNo].players[i].titles.Add(newTitles[j]);
            }
        }
    }


    [ContextMenu("Change ActiveSkillPacks For Selected Weapon")]
    public void ChangeActiveSkillPacksForWeapon()
    {
        for (int i = beginIndex; i <= endIndex; i++)
        {
            // Players with another weapon are skipped and keep their current packs.
            if (teams[teamNo].players[i].weapon == weaponType)
            {
                teams[teamNo].players[i].activeSkillPacks = new List<ActiveSkillsPack>();
                for (int j = 0; j < activeSkillPacks.Count; j++)
                {
                    teams[teamNo].players[i].activeSkillPacks.Add(activeSkillPacks[j]);
                }
            }
        }
    }


    [ContextMenu("Duplicate Players Begin-End")]
    public void DuplicateCurrentAIList()
    {
        for (int i = beginIndex; i <= endIndex; i++)
        {
            // Appends the entries at beginIndex through endIndex to the end of the same team list.
            // The loop bound is endIndex, so the growing list does not extend it. PlayerType is a
            // class, so each appended entry is the same object as its source, and a later edit to
            // one shows in both.
            teams[teamNo].players.Add(teams[teamNo].players[i]);
        }
    }

    [ContextMenu("Change Mob Names Begin-End")]
    public void ChangeNames()
    {
        for (int i = beginIndex; i <= endIndex; i++)
        {
            teams[teamNo].players[i].mobName = newName;
        }
    }
    [ContextMenu("Change Player Skins")]
    public void ChangePlayerSkins()
    {
        for (int i = beginIndex; i <= endIndex; i++)
        {
            // getRandomSkin is set for every player in range, including players whose weapon does
            // not match.
            teams[teamNo].players[i].getRandomSkin = getRandomSkin;

            // A null or empty newWeaponSkins leaves the existing weapon skins in place instead of
            // clearing them. The same holds for body skins below.
            if (newWeaponSkins != null && newWeaponSkins.Count > 0 && teams[teamNo].players[i].weapon == weaponType)
            {
                teams[teamNo].players[i].weaponSkins = new List<Skin>();

                for (int j = 0; j < newWeaponSkins.Count; j++)
                {
                    teams[teamNo].players[i].weaponSkins.Add(newWeaponSkins[j]);
                }
            }
            if (newBodySkins != null && newBodySkins.Count > 0 && teams[teamNo].players[i].weapon == weaponType)
            {
                teams[teamNo].players[i].bodySkins = new List<Skin>();
                for (int j = 0; j < newBodySkins.Count; j++)
                {
                    teams[teamNo].players[i].bodySkins.Add(newBodySkins[j]);
                }
            }
        }
    }
    [ContextMenu("Change Player AIs")]
    public void ChangePlayerAIs()
    {
        for (int i = beginIndex; i <= endIndex; i++)
        {
            // The AI list is always replaced, so an empty newAIs clears the AIs of every player in
            // range.
            teams[teamNo].players[i].ais = new List<AI>();
            teams[teamNo].players[i].getRandomAI = getRandomAI;
            for (int j = 0; j < newAIs.Count; j++)
            {
                teams[teamNo].players[i].ais.Add(newAIs[j]);
            }
        }
    }

    [ContextMenu("Change Player Drops")]
    public void ChangePlayerDrops()
    {
        for (int i = beginIndex; i <= endIndex; i++)
        {
            teams[teamNo].players[i].dropThrower = dropThrower;
            // Both drop lists are replaced, not appended to, and then filled with this asset's
            // dropCounts and drops.
            teams[teamNo].players[i].drops = new List<Dice_ItemDropData>();
            teams[teamNo].players[i].dropCounts = new List<Dice_Int>();

            for (int j = 0; j < dropCounts.Count; j++)
            {
                teams[teamNo].players[i].dropCounts.Add(dropCounts[j]);
            }
            
            for (int j = 0; j < drops.Count; j++)
            {
                teams[teamNo].players[i].drops.Add(drops[j]);
            }
        }
    }

    [ContextMenu("Add Countables To Drops")]
    public void AddCountables()
    {
        // A null drops list is created so countables can be appended. Existing entries are kept.
        if (drops == null)
        {
            drops = new List<Dice_ItemDropData>();
        }
        
        for (int j = 0; j < countables.Count; j++)
        {
            // A new entry is built for each countable: it wraps the countable in a CountableUser
            // and sets shine to true.
            currentDropData=new Dice_ItemDropData();
            currentDropData.itemDropData=new ItemDropData();
            currentDropData.itemDropData.dropData=new DropData();
            currentDropData.itemDropData.dropData.dropItem=new CountableUser(countables[j]);
            currentDropData.itemDropData.dropData.shine=true;
            drops.Add(currentDropData);
        }
    }
}
