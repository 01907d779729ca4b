/*
 * Levels up a single element, the one of the player's first skill. Pieces of that element and
 * enemy kills add points, and reaching the current threshold raises EOnElementLevelUp, which
 * Controller uses to evolve skills. Awake subscribes to the Player's events, so the player field
 * must already be set. SetPoints also raises EOnElementSelected, which ElementLevelUI uses to pick
 * its sprite.
 */
using System.Collections.Generic;
using IOUtils;
using UnityEngine;

public class ElementLevelSetter_SingleChase : MonoBehaviour
{
    public Player player;
    public delegate void DOnElementLevelUp();
    public event DOnElementLevelUp EOnElementLevelUp;
    public delegate void DOnElementSelected(StringVariable elementType);
    public event DOnElementSelected EOnElementSelected;
    public ElementsLevelData data;
    [ReadOnly] public ElementPoint chasingElementPoint;
    public IntVariable sameElementCoef;
    public FloatVariable minSize;
    public FloatVariable midSize;
    public FloatVariable maxSize;
    public FloatVariable killElementPoint;
    int levelDataElementIndex;
    bool maxLevel;
    int sizeCoef;
    void Awake()
    {
        player.EOnSetSkills += SetPoints;
        player.EOnSpawn += OnPlayerRespawn;
        player.EOnPieceCollected += OnPieceCollected;
        player.EOnKillEnemy += OnEnemyKilled;
    }
    /// <summary>
    /// Needs at least one skill; if no level data entry matches, the index keeps its earlier value.
    /// </summary>
    public void SetPoints(List<Skill> skills)
    {
        chasingElementPoint = new ElementPoint(skills[0].skillElementType);
        EOnElementSelected(chasingElementPoint.elementName);
        for(int i = 0; i < data.levelDatas.Count; i++){
            if(data.levelDatas[i].elementName == chasingElementPoint.elementName){
                levelDataElementIndex = i;
            }
        }
    }
    /// <summary>
    /// A kill counts as a gain for the chased element, sized by the kill-point asset. Unless that
    /// asset is one of the three sizes it weighs 1, so with sameElementCoef 5 a kill adds 5.
    /// </summary>
    public void OnEnemyKilled()
    {
        if(killElementPoint != null)
            GainElementPoint(chasingElementPoint.elementName, killElementPoint);
    }
    public void OnPieceCollected(Player source,Piece piece)
    {
        GainElementPoint(piece.pieceType, piece.size);
    }
    public void GainElementPoint(StringVariable type, FloatVariable size )
    {
        // Gains for other elements, and all gains after max level, are ignored until respawn.
        if(type != chasingElementPoint.elementName || maxLevel)
            return;
        sizeCoef = GetSizeCoef(size);
        chasingElementPoint.elementPoint += sameElementCoef * sizeCoef;
        // Example: with thresholds 10, 20, 30 and 10 points per gain, one gain from level 1 with 0
        // points reaches 10, leaving 0 points at level 2. Reaching a level equal to the list's
        // count sets maxLevel, and the event is raised after the level changes.
        if(chasingElementPoint.elementPoint >= data.levelDatas[levelDataElementIndex].levelPoints[chasingElementPoint.elementLevel - 1])
        {
            chasingElementPoint.elementPoint -= data.levelDatas[levelDataElementIndex].levelPoints[chasingElementPoint.elementLevel - 1];
            chasingElementPoint.elementLevel++;
            if(chasingElementPoint.elementLevel == data.levelDatas[levelDataElementIndex].levelPoints.Count){
                maxLevel = true;
            }
            EOnElementLevelUp();
        }
    }
    /// <summary>
    /// Clears maxLevel so that gains count again.
    /// </summary>
    public void OnPlayerRespawn(Spawnable spawnable)
    {
        chasingElementPoint.elementLevel = 1;
        chasingElementPoint.elementPoint = 0;
        maxLevel = false;
    }
    public int GetSizeCoef(FloatVariable size)
    {
        if(size == minSize)
            return 1;
        else if(size == midSize)
            return 2;
        else if(size == maxSize)
            return 3;
        return 1;
    }
}
