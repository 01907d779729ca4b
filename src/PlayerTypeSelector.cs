/*
 * Picks a PlayerTypes asset from a game mode and the current main level. OnSelectedMode scans
 * modeTypes for entries whose modeName matches and walks their LevelForTypes rules in list order.
 * It takes the first rule whose compareCondition holds for mainLevel against levelBorder.
 * ReturnPlayerTypes then draws one of that rule's PlayerTypes at random. ModeTypes and
 * LevelForTypes are serializable data filled in the inspector.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerTypeSelector : MonoBehaviour
{
    public List<ModeTypes> modeTypes;
    public IntVariable mainLevel;
    public Game gameModerator;
    private int rand;

    /// <summary>
    /// Returns null, after a log line, when no mode matches or no rule holds. List order decides
    /// overlaps: with GreaterEqual 5 listed before GreaterEqual 10 and mainLevel 12, the first rule
    /// wins, so narrower rules must come first.
    /// </summary>
    public PlayerTypes OnSelectedMode(StringVariable modeName)
    {
        for (int i = 0; i < modeTypes.Count; i++)
        {
            if (modeTypes[i].modeName == modeName)
            {
                for (int j = 0; j < modeTypes[i].levelForTypes.Count; j++)
                {
                    if (modeTypes[i].levelForTypes[j].compareCondition == CompareCondition.Equal && mainLevel == modeTypes[i].levelForTypes[j].levelBorder)
                    {
                        return ReturnPlayerTypes(i, j);
                    }
                    else if(modeTypes[i].levelForTypes[j].compareCondition == CompareCondition.Greater && mainLevel > modeTypes[i].levelForTypes[j].levelBorder)
                    {
                        return ReturnPlayerTypes(i, j);
                    }
                    else if(modeTypes[i].levelForTypes[j].compareCondition == CompareCondition.GreaterEqual && mainLevel >= modeTypes[i].levelForTypes[j].levelBorder)
                    {
                        return ReturnPlayerTypes(i, j);
                    }
                    else if(modeTypes[i].levelForTypes[j].compareCondition == CompareCondition.Lower && mainLevel < modeTypes[i].levelForTypes[j].levelBorder)
                    {
                        return ReturnPlayerTypes(i, j);
                    }
                    else if(modeTypes[i].levelForTypes[j].compareCondition == CompareCondition.LowerEqual && mainLevel <= modeTypes[i].levelForTypes[j].levelBorder)
                    {
                        return ReturnPlayerTypes(i, j);
                    }
                }
            }
        }
        Debug.Log("GameModeSelector.OnSelectMode() - GameMode couldnt find || Level out of border");
        return null;
    }

    public PlayerTypes ReturnPlayerTypes(int i, int j)
    {
        // The int overload of Random.Range excludes its upper bound. For example, a list of 3
        // yields index 0, 1 or 2.
        rand = UnityEngine.Random.Range(0, modeTypes[i].levelForTypes[j].playerTypes.Count);
        return modeTypes[i].levelForTypes[j].playerTypes[rand];
    }
}

[System.Serializable]
public class ModeTypes
{
    public StringVariable modeName;
    public List<LevelForTypes> levelForTypes;
}
[System.Serializable]
public class LevelForTypes
{
    /// <summary>
    /// Candidates drawn from at random when this rule matches.
    /// </summary>
    public List<PlayerTypes> playerTypes;
    /// <summary>
    /// mainLevel is the left operand. With Greater and a border of 10, levels 11 and above match;
    /// with LowerEqual and 10, levels 10 and below match.
    /// </summary>
    public int levelBorder;
    public CompareCondition compareCondition;
}
