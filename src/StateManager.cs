/*
 * StateData is a snapshot of what surrounds one player: enemies, allies, pieces, skill objects,
 * target builds, drops sorted by colour, and one SkillStateData per skill. The constructor creates
 * every list empty but leaves player and the times unset. The nearest-target queries measure from
 * player's position, so player must be assigned and the scanned list must not be empty before they
 * run. The private scratch fields at the end are shared by these queries and keep no meaning
 * between calls.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[System.Serializable]
public class StateData
{
    public Player player;
    public float gameTime;
    public float lifeTime;
    public List<Player> enemiesOnArea;
    public List<Player> alliesOnArea;
    public List<Piece> piecesOnArea;
    public List<SkillStateData> skillStates;
    public List<SkillObjeController> enemySkillObjes;
    public List<SkillObjeController> aliesSkillObjes;

    public List<GameObject> staticObjects;
    public List<TargetBuild> enemyTargetBuilds;
    public List<TargetBuild> allyTargetBuilds;

    public List<Drop> goldDrops;
    public List<Drop> storableWhiteDrops;
    public List<Drop> storableGreenDrops;
    public List<Drop> storableBlueDrops;
    public List<Drop> storableYellowDrops;
    public List<Drop> storablePurpleDrops;
    public List<Drop> storableOrangeDrops;
    public List<Drop> bufferDrops;
    public List<Drop> healerDrops;

    public StateData()
    {
        enemiesOnArea = new List<Player>();
        alliesOnArea = new List<Player>();
        piecesOnArea = new List<Piece>();
        skillStates = new List<SkillStateData>();
        enemySkillObjes = new List<SkillObjeController>();
        aliesSkillObjes = new List<SkillObjeController>();
        enemyTargetBuilds = new List<TargetBuild>();
        allyTargetBuilds = new List<TargetBuild>();
        staticObjects = new List<GameObject>();
        goldDrops = new List<Drop>();
        storableWhiteDrops = new List<Drop>();
        storableGreenDrops = new List<Drop>();
        storableBlueDrops = new List<Drop>();
        storableYellowDrops = new List<Drop>();
        storablePurpleDrops = new List<Drop>();
        storableOrangeDrops = new List<Drop>();
        healerDrops = new List<Drop>();
        bufferDrops = new List<Drop>();
    }

    /// <summary>
    /// Matches on the SkillSetter's skill with == and returns the first index. When nothing matches
    /// it logs and returns -1, so callers must check for -1 before indexing skillStates.
    /// </summary>
    public int FindIndexOfSkill(Skill skill)
    {
        for (int i = 0; i < skillStates.Count; i++)
        {
            if (skillStates[i].skillSetter.skill == skill)
            {
                return i;
            }
        }
        Debug.Log("<color=red>ERROR: Skill state couldnt find</color>");
        return -1;
    }

    /// <summary>
    /// Same search, keyed on the skill's skillName; every entry needs a SkillSetter with a skill,
    /// or reading skillName throws.
    /// </summary>
    public int FindIndexOfSkill(StringVariable skillName)
    {
        for (int i = 0; i < skillStates.Count; i++)
        {

            if (skillStates[i].skillSetter.skill.skillName == skillName)
            {
                return i;
            }
        }
        Debug.Log("<color=red>ERROR: Skill state couldnt find</color>");
        return -1;
    }

    /// <summary>
    /// Scans the enemies for the lowest health value, not the nearest one. The strict &gt; keeps
    /// the earlier enemy on a tie, so healths 40, 25, 25 return the second enemy.
    /// </summary>
    public Player GetLowestHealth()
    {
        minHealth = enemiesOnArea[0].healthSetter.health;
        minHealtPlayer = enemiesOnArea[0];

        for (int i = 1; i < enemiesOnArea.Count; i++)
        {
            if (minHealth > enemiesOnArea[i].healthSetter.health)
            {
                minHealth = enemiesOnArea[i].healthSetter.health;
                minHealtPlayer = enemiesOnArea[i];
            }
        }
        return minHealtPlayer;
    }

    /// <summary>
    /// Starts from the first enemy and replaces it only when another is strictly closer, so
    /// distances 5, 3, 3 return the second enemy. Distances are full 3D, so z offsets count.
    /// </summary>
    public Player GetClosestsEnemy()
    {
        closestsEnemy = enemiesOnArea[0];
        minDistance = Vector3.Distance(player.transform.position, enemiesOnArea[0].transform.position);
        for (int i = 1; i < enemiesOnArea.Count; i++)
        {
            currentDistance = Vector3.Distance(player.transform.position, enemiesOnArea[i].transform.position);

            if (currentDistance < minDistance)
            {
                closestsEnemy = enemiesOnArea[i];
                minDistance = currentDistance;
            }
        }
        return closestsEnemy;
    }

    /// <summary>
    /// Same nearest search over enemySkillObjes only; allied skill objects are never considered.
    /// </summary>
    public SkillObjeController GetClosestsSkillObject()
    {
        closestsSkill = enemySkillObjes[0];
        minDistance = Vector3.Distance(player.transform.position, enemySkillObjes[0].transform.position);
        for (int i = 1; i < enemySkillObjes.Count; i++)
        {
            currentDistance = Vector3.Distance(player.transform.position, enemySkillObjes[i].transform.position);

            if (currentDistance < minDistance)
            {
                closestsSkill = enemySkillObjes[i];
                minDistance = currentDistance;
            }
        }
        return closestsSkill;

    }

    /// <summary>
    /// Same nearest search over piecesOnArea, with ties settled by list order.
    /// </summary>
    public Piece GetClosestsPiece()
    {
        closestsPiece = piecesOnArea[0];
        minDistance = Vector3.Distance(player.transform.position, piecesOnArea[0].transform.position);
        for (int i = 1; i < piecesOnArea.Count; i++)
        {
            currentDistance = Vector3.Distance(player.transform.position, piecesOnArea[i].transform.position);

            if (currentDistance < minDistance)
            {
                closestsPiece = piecesOnArea[i];
                minDistance = currentDistance;
            }
        }
        return closestsPiece;
    }

    //Calculations

    #region calculations

    private float minHealth;
    private Player minHealtPlayer;
    private Player closestsEnemy;
    private SkillObjeController closestsSkill;
    /// <summary>
    /// minDistance and currentDistance are reused by all three nearest searches.
    /// </summary>
    private float minDistance;
    private float currentDistance;
    private Piece closestsPiece;
    #endregion
}

/// <summary>
/// One skill's runtime view: its setter, the enemies it can reach and its target builds.
/// </summary>
[System.Serializable]
public class SkillStateData
{
    public SkillSetter skillSetter;
    public List<Player> enemiesInRange;
    public List<TargetBuild> targetBuilds;

    public SkillStateData(SkillSetter skillSetter, List<Player> enemiesInRange)
    {
        this.skillSetter = skillSetter;
        this.enemiesInRange = enemiesInRange;
        targetBuilds = new List<TargetBuild>();
    }

    /// <summary>
    /// Returns a new state with its own copy of the enemy list (holding the same Player objects)
    /// and the same SkillSetter; targetBuilds starts empty rather than being copied.
    /// </summary>
    public SkillStateData GetClone()
    {
        List<Player> newEnemiesInRange = new List<Player>();
        for (int i = 0; i < enemiesInRange.Count; i++)
        {
            newEnemiesInRange.Add(enemiesInRange[i]);
        }
        return new SkillStateData(skillSetter, newEnemiesInRange);
    }
}
