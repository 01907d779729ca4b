/*
 * Builds a snapshot of what lies in a rectangle around the player. Each GetStateData call empties
 * the area lists, then refills them from the global state manager's players, builds, skill
 * objects, pieces and drops that fall inside the rectangle. Separately, events from attached skill
 * setters keep per-skill lists of enemies and builds in range up to date. Respawn clears both
 * kinds of state. Players, builds and skill objects are filtered to other teams; skill objects,
 * pieces and drops are gathered only when the player's race is the player controller type.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerStateSetter : MonoBehaviour
{
    /// <summary>
    /// One StateData object is reused and returned by every GetStateData call, so callers see it
    /// change on the next call.
    /// </summary>
    [ReadOnly]
    public StateData stateData;
    public Player player;
    /// <summary>
    /// Half-width and half-height of the area around the player's position; see IfTransformInArea.
    /// </summary>
    public Vector2 playerStateArea;
    [Header("Compare Values")]
    public ColorVariable whiteColor;
    public ColorVariable greenColor;
    public ColorVariable blueColor;
    public ColorVariable yellowColor;
    public ColorVariable purpleColor;
    public ColorVariable orangeColor;
    public StringVariable healerType;
    public StringVariable goldType;
    public StringVariable controllerType_Mob;
    public StringVariable controllerType_Player;
    /// <summary>
    /// False until the player's first activation. Until then, enemies and builds that enter skill
    /// range are not recorded, though leave events still remove them.
    /// </summary>
    private bool acceptObjes;
    private void Awake() {
        stateData=new StateData();
        stateData.player=player;
        player.EOnSpawn+=OnPlayerRespawn;
        player.EOnFirstActivate+=Activate;
        acceptObjes=false;
    }
    public void AddStaticObject(GameObject staticObject)
    {
        // Static objects are cleared neither on respawn nor in GetStateData, so they build up.
        stateData.staticObjects.Add(staticObject);
    }
    public void Activate()
    {
        acceptObjes=true;
    }
    public void OnPlayerRespawn(IOUtils.Spawnable spawnable)
    {
        // Clears the area lists and the per-skill range lists. The skill entries themselves and
        // the static objects are kept.
        ClearPlayerState();
        CleareSkillState();
    }
    void ClearPlayerState()
    {
            stateData.piecesOnArea.Clear();
            stateData.enemiesOnArea.Clear();
            stateData.alliesOnArea.Clear();
            stateData.enemySkillObjes.Clear();
            stateData.aliesSkillObjes.Clear();
            stateData.enemyTargetBuilds.Clear();
            stateData.allyTargetBuilds.Clear();
            stateData.healerDrops.Clear();
            stateData.bufferDrops.Clear();
            stateData.goldDrops.Clear();
            stateData.storableWhiteDrops.Clear();
            stateData.storableGreenDrops.Clear();
            stateData.storableBlueDrops.Clear();
            stateData.storableYellowDrops.Clear();
            stateData.storablePurpleDrops.Clear();
            stateData.storableOrangeDrops.Clear();
    }
    void CleareSkillState()
    {
        // Only the contents of each entry are emptied. The entries stay, so each skill still maps
        // to its index.
        for(int i=0;i<stateData.skillStates.Count;i++)
        {
            stateData.skillStates[i].enemiesInRange.Clear();
            stateData.skillStates[i].targetBuilds.Clear();
        }
    }
    public void OnWeaponAttached(List<SkillSetter> skillSetters)
    {
        for(int s=0;s<skillSetters.Count;s++)
        {
            // Each setter gets one entry with an empty enemy list, and its four range events are
            // subscribed. Passing the same setter twice adds a second entry and a second set of
            // subscriptions.
            stateData.skillStates.Add(new SkillStateData(skillSetters[s],new List<Player>()));
            skillSetters[s].EOnEnemyInSkillRange+=NewEnemyInSkillRange;
            skillSetters[s].EOnEnemyLeftSkillRange+=RemoveEnemyInSkillRange;
            skillSetters[s].EOnEnemyBuildInRange+=NewBuildInSkillRange;
            skillSetters[s].EOnEnemyBuildLeftRange+=RemoveBuildInSkillRange;
        }
    }
    /// <summary>
    /// Scratch index shared by the four range handlers and overwritten on each call.
    /// </summary>
    int skillSetterIndex;
    public void NewEnemyInSkillRange(Skill skill,Player player)
    {
        if(!acceptObjes)
        return;
        // FindIndexOfSkill maps the skill back to its entry in skillStates, and the result is used
        // directly as an index.
        skillSetterIndex=stateData.FindIndexOfSkill(skill);
        stateData.skillStates[skillSetterIndex].enemiesInRange.Add(player);
    }
    public void RemoveEnemyInSkillRange(Skill skill,Player player)
    {
        skillSetterIndex=stateData.FindIndexOfSkill(skill);
        // Removal is not gated by acceptObjes, so a leaving enemy is dropped even before
        // activation. Removing one that was never added leaves the list unchanged.
        stateData.skillStates[skillSetterIndex].enemiesInRange.Remove(player);
    }
    public void NewBuildInSkillRange(Skill skill,TargetBuild build)
    {
        
        if(!acceptObjes)
        return;
        skillSetterIndex=stateData.FindIndexOfSkill(skill);
        stateData.skillStates[skillSetterIndex].targetBuilds.Add(build);
    }
    public void RemoveBuildInSkillRange(Skill skill,TargetBuild build)
    {
        skillSetterIndex=stateData.FindIndexOfSkill(skill);
        stateData.skillStates[skillSetterIndex].targetBuilds.Remove(build);
    }
    /// <summary>
    /// gameTime and lifeTime are only stored on the snapshot. The area lists are cleared first, so
    /// each call reflects only current positions and not those of the previous call.
    /// </summary>
    public StateData GetStateData(float gameTime,float lifeTime)
    {
        stateData.gameTime=gameTime;
        stateData.lifeTime=lifeTime;
        ClearPlayerState();
        // activePlayers is nested lists. Every player on a team other than this player's, in any
        // inner list, is tested against the area.
        for(int l=0;l<player.globalStateManager.activePlayers.Count;l++)
        {
            for(int m=0;m<player.globalStateManager.activePlayers[l].Count;m++)
            {
                if(player.globalStateManager.activePlayers[l][m].teamNo==player.teamNo)
                continue;
                if(IfTransformInArea(player.globalStateManager.activePlayers[l][m].transform))
                {
                    stateData.enemiesOnArea.Add(player.globalStateManager.activePlayers[l][m]);
                }

            }
        }
        // Builds use the same team filter as players.
        for(int l=0;l<player.globalStateManager.activeBuilds.Count;l++)
        {
            for(int m=0;m<player.globalStateManager.activeBuilds[l].Count;m++)
            {
                if(player.globalStateManager.activeBuilds[l][m].teamNo==player.teamNo)
                continue;
                if(IfTransformInArea(player.globalStateManager.activeBuilds[l][m].transform))
                {
                    stateData.enemyTargetBuilds.Add(player.globalStateManager.activeBuilds[l][m]);
                }

            }
        }
        // Skill objects are filtered by the team of the player that owns them.
        if(player.race==controllerType_Player)
        {    
            for(int i=0;i<player.globalStateManager.activeSkillObjects.Count;i++)
            {
                for(int j=0;j<player.globalStateManager.activeSkillObjects[i].Count;j++)
                {
                    if(player.globalStateManager.activeSkillObjects[i][j].player.teamNo==player.teamNo)
                    continue;
                    if(IfTransformInArea(player.globalStateManager.activeSkillObjects[i][j].transform))
                    {
                        stateData.enemySkillObjes.Add(player.globalStateManager.activeSkillObjects[i][j]);
                    }

                }
            }
        }
        // Pieces and the drop lists below have no team filter and are gathered only when race
        // matches controllerType_Player. For any other race these lists stay empty after the clear
        // above.
        if(player.race==controllerType_Player)
        {
            for(int i=0;i<player.globalStateManager.activePieces.Count;i++)
            {
                if(IfTransformInArea(player.globalStateManager.activePieces[i].transform))
                {
                    stateData.piecesOnArea.Add(player.globalStateManager.activePieces[i]);
                }
            }
        }
        if(player.race==controllerType_Player)
        {
            for(int i=0;i<player.globalStateManager.healerDrops.Count;i++)
            {
                if(IfTransformInArea(player.globalStateManager.healerDrops[i].transform))
                {
                    stateData.healerDrops.Add(player.globalStateManager.healerDrops[i]);
                }
            }
        }
        // Instant buffer drops go into bufferDrops.
        if(player.race==controllerType_Player)
        {
            for(int i=0;i<player.globalStateManager.instantBufferDrops.Count;i++)
            {
                if(IfTransformInArea(player.globalStateManager.instantBufferDrops[i].transform))
                {
                    stateData.bufferDrops.Add(player.globalStateManager.instantBufferDrops[i]);
                }
            }
        }
        // Each storable color list is copied into its matching snapshot list in the same way.
        if(player.race==controllerType_Player)
        {
            for(int i=0;i<player.globalStateManager.storableWhiteDrops.Count;i++)
            {
                if(IfTransformInArea(player.globalStateManager.storableWhiteDrops[i].transform))
                {
                    stateData.storableWhiteDrops.Add(player.globalStateManager.storableWhiteDrops[i]);
                }
            }
        }
        if(player.race==controllerType_Player)
        {
            for(int i=0;i<player.globalStateManager.storableGreenDrops.Count;i++)
            {
                if(IfTransformInArea(player.globalStateManager.storableGreenDrops[i].transform))
                {
                    stateData.storableGreenDrops.Add(player.globalStateManager.storableGreenDrops[i]);
                }
            }
        }
        if(player.race==controllerType_Player)
        {
            for(int i=0;i<player.globalStateManager.storableBlueDrops.Count;i++)
            {
                if(IfTransformInArea(player.globalStateManager.storableBlueDrops[i].transform))
                {
                    stateData.storableBlueDrops.Add(player.globalStateManager.storableBlueDrops[i]);
                }
            }
        }
        if(player.race==controllerType_Player)
        {
            for(int i=0;i<player.globalStateManager.storableYellowDrops.Count;i++)
            {
                if(IfTransformInArea(player.globalStateManager.storableYellowDrops[i].transform))
                {
                    stateData.storableYellowDrops.Add(player.globalStateManager.storableYellowDrops[i]);
                }
            }
        }
        if(player.race==controllerType_Player)
        {
            for(int i=0;i<player.globalStateManager.storablePurpleDrops.Count;i++)
            {
                if(IfTransformInArea(player.globalStateManager.storablePurpleDrops[i].transform))
                {
                    stateData.storablePurpleDrops.Add(player.globalStateManager.storablePurpleDrops[i]);
                }
            }
        }
        if(player.race==controllerType_Player)
        {
            for(int i=0;i<player.globalStateManager.storableOrangeDrops.Count;i++)
            {
                if(IfTransformInArea(player.globalStateManager.storableOrangeDrops[i].transform))
                {
                    stateData.storableOrangeDrops.Add(player.globalStateManager.storableOrangeDrops[i]);
                }
            }
        }
        // Returns the shared object, not a copy.
        return stateData;
    }
    /// <summary>
    /// Inclusive box test on x and y only; z is ignored. For example, with the player at (0,0) and
    /// area (5,3), a point at (5,-3) is inside and (5.1,0) is not.
    /// </summary>
    bool IfTransformInArea(Transform obje)
    {
        if(obje.position.x<=player.transform.position.x+playerStateArea.x)
        {
            if(obje.position.x>=player.transform.position.x-playerStateArea.x)
            {
                if(obje.position.y<=player.transform.position.y+playerStateArea.y)
                {
                    if(obje.position.y>=player.transform.position.y-playerStateArea.y)
                    {
                        return true;
                    }
                }

            }
        }
        return false;
    }
}
