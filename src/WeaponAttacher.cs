/*
 * Gives each spawned player the weapon data and active skills that its PlayerType names.
 * SetWeaponAttacher must run first to supply the PlayerTypes asset and a players grid.
 * AttachWeapons then walks teams[i].players[j] alongside players[i][j] and looks up the
 * WeaponData. It lets the player's BodyPartAttacher attach that data, swaps the animator
 * controller and passes on the skills that FindActiveSkillsForPlayer picks. Players are paired by
 * position, so the grid needs at least as many rows and columns as the teams and their player
 * lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WeaponAttacher:MonoBehaviour
{
    public List<WeaponData> weapons;
    
    [ReadOnly]
    public PlayerTypes playerTypes;
    [ReadOnly]
    public List<List<Player>> players;
    
    public StringVariable humanController;

    /// <summary>
    /// Scratch fields reused for each player in AttachWeapons. After a run they hold the last
    /// player's values.
    /// </summary>
    private PlayerType playerType;
    private Player player;
    private WeaponData weaponData;
    private BodyPartAttacher bodyPartAttacher;
    private List<Skill> activeSkills;
    private int playerWeaponIndex;
    private List<Skill> foundedActiveSkills;

    public void SetWeaponAttacher(PlayerTypes playerTypes, List<List<Player>> players)
    {
        this.playerTypes = playerTypes;
        this.players = players;
    }

    public void AttachWeapons()
    {
        for (int i = 0; i < playerTypes.teams.Count; i++)
        {
            for (int j = 0; j < playerTypes.teams[i].players.Count; j++)
            {
                playerType = playerTypes.teams[i].players[j];
                player = players[i][j];
                // Weapons are matched by StringVariable reference. A player whose weapon is missing
                // is logged and left without one.
                playerWeaponIndex = weapons.FindIndex(o => o.type == playerType.weapon);
                if(playerWeaponIndex==-1)
                {
                    Debug.Log("<color=red>HATA: Weapon Couldnt Find</color>");
                    continue;
                }
                
                weaponData = weapons[playerWeaponIndex];

                bodyPartAttacher = player.GetComponent<BodyPartAttacher>();
                if (bodyPartAttacher == null)
                {
                    Debug.Log("<color=red>bodyPartAttacher null</color>");
                    // Only this player is left without a weapon; the others still get theirs.
                    continue;
                }
                
                // Per player, the order is: body part first, then the animator controller, then
                // AttachWeapon and SetSkills on the player.
                bodyPartAttacher.bodyPartData = weaponData;
                bodyPartAttacher.body = player.gameObject;
                bodyPartAttacher.AttachBodyPart();
                
                player.animator.runtimeAnimatorController = weaponData.animator;

              activeSkills=  FindActiveSkillsForPlayer(playerType, weaponData);
              
                player.AttachWeapon();
                player.SetSkills(activeSkills);
            }
        }
    }

    private List<Skill> FindActiveSkillsForPlayer(PlayerType playerType, WeaponData weaponData)
    {
        int packIndex = 0;
        // A new list on each call, so the list handed to one player's SetSkills is not changed by
        // the next player's lookup.
        foundedActiveSkills = new List<Skill>();
        // Controllers are compared by their string value. packIndex stays 0 for human players and
        // for players without the random flag, so they always use their first pack. For example, a
        // non-human player with three packs and the flag set gets 0, 1 or 2.
        if (playerType.controller.value != humanController.value)
        {
            if (playerType.getRandomActiveSkillPack)
            {
                packIndex = UnityEngine.Random.Range(0, playerType.activeSkillPacks.Count);
            }
        }
        
        
        // A null or empty pack list yields an empty skill list rather than null.
        if (playerType.activeSkillPacks != null)
        {
            if (playerType.activeSkillPacks.Count > 0)
            {
                for (int j = 0; j < playerType.activeSkillPacks[packIndex].activeSkillNames.Count; j++)
                {
                    // Skills are matched by name value, not by reference. A missing name is
                    // logged and skipped.
                    int playerSkillIndex = weaponData.skills.FindIndex(o =>
                        o.skillName.value == playerType.activeSkillPacks[packIndex].activeSkillNames[j].value);
                    if (playerSkillIndex == -1)
                    {
                        Debug.Log("<color=red>HATA: Skill Couldnt Found For Weapon</color>");
                        continue;
                    }
                    
                    // Skills come from the weapon's own list, so a pack can grant only skills the
                    // weapon defines, in the pack's order.
                    foundedActiveSkills.Add(weaponData.skills[playerSkillIndex]);
                }
            }
        }

        return foundedActiveSkills;
    }

    
}
