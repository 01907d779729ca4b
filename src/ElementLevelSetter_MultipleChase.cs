/*
 * Tracks points and levels for each distinct element among a player's skills. Collected pieces add
 * points scaled by piece size. Passing the element's level threshold raises EOnElementLevelUp and
 * carries the surplus into the next level. SetPoints must run before any gain, and respawn resets
 * every element to level 1 with no points.
 */
using System.Collections.Generic;
using UnityEngine;

public class ElementLevelSetter_MultipleChase : MonoBehaviour
{
    public Player player;
    public delegate void DOnElementLevelUp();
    public event DOnElementLevelUp EOnElementLevelUp;
    public ElementsLevelData data;
    [ReadOnly] public List<ElementPoint> chasingElementPoints;
    public IntVariable sameElementCoef;
    public IntVariable difElementCoef;
    public FloatVariable minSize;
    public FloatVariable midSize;
    public FloatVariable maxSize;
    /// <summary>
    /// Keeps one entry per element, skipping later skills whose element was already seen; the list
    /// is rebuilt on each call.
    /// </summary>
    public void SetPoints(List<Skill> skills)
    {
        chasingElementPoints = new List<ElementPoint>();
        for(int i = 0; i < skills.Count; i++){
            StringVariable type = skills[i].skillElementType;
            int index = chasingElementPoints.FindIndex(o => o.elementName == type);
            if(index != -1)
                continue;
            chasingElementPoints.Add(new ElementPoint(type));
        }
    }
    public void OnPieceCollected(Piece piece)
    {
        GainElementPoint(piece.pieceType, piece.size);
    }
    /// <summary>
    /// Example: with sameElementCoef 2, a max-size piece adds 6. At level 1 with threshold 10 and 8
    /// points, the total of 14 exceeds 10, so the event fires, 4 points carry over and the level
    /// becomes 2. Pieces of an untracked element are ignored, and one call raises at most one
    /// level.
    /// </summary>
    public void GainElementPoint(StringVariable type, FloatVariable size )
    {
        int chasingElementIndex = chasingElementPoints.FindIndex(i => i.elementName == type);
        int sizeCoef = GetSizeCoef(size);
        if(chasingElementIndex != -1)
        {
            chasingElementPoints[chasingElementIndex].elementPoint += sameElementCoef * sizeCoef;
            float totalPoint = chasingElementPoints[chasingElementIndex].elementPoint;
            int currentLevel = chasingElementPoints[chasingElementIndex].elementLevel;
            // A tracked element needs a matching entry in data.levelDatas, since an index of -1
            // would be out of range below.
            int levelDataElementIndex = data.levelDatas.FindIndex(i => i.elementName == type);
            // Level n uses entry n-1 of the element's levelPoints; past the last entry the element
            // is at its final level and gains no more.
            if(currentLevel > data.levelDatas[levelDataElementIndex].levelPoints.Count)
                return;
            int elementLevelPoint = data.levelDatas[levelDataElementIndex].levelPoints[currentLevel - 1];
            
            if(totalPoint > elementLevelPoint)
            {
                EOnElementLevelUp();
                chasingElementPoints[chasingElementIndex].elementPoint -= elementLevelPoint;
                chasingElementPoints[chasingElementIndex].elementLevel++;
            }
        }
    }
    public void OnPlayerRespawn()
    {
        for(int i = 0; i < chasingElementPoints.Count; i++)
        {
            chasingElementPoints[i].elementLevel = 1;
            chasingElementPoints[i].elementPoint = 0;
        }
    }
    /// <summary>
    /// Sizes are matched by asset against the three configured sizes; any other size counts as 1.
    /// </summary>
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
/// <summary>
/// Per-element progress: elementPoint holds the points toward the next level, and elementLevel
/// starts at 1.
/// </summary>
[System.Serializable]
public class ElementPoint
{
    public StringVariable elementName;
    public ElementPoint(StringVariable type)
    {
        elementName = type;
        elementLevel = 1;
    }
    public int elementPoint; 
    public int elementLevel;
}
