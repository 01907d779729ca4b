/*
 * Asset for one chain of achievement tiers of one type, holding the current score and tier index.
 * SetDefault restores both from the default variables and clears the collected flag on every tier.
 */
using System.Collections.Generic;
using IOUtils;
using UnityEngine;


[CreateAssetMenu(menuName = "IOUtils/Achievement/AchievementRoot")]
public class AchievementRoot : Container
{
    public IntVariable defaultScore;
    public IntVariable defaultLevel;
    public StringVariable type;
    public int currentScore;
    public int currentLevel;

    public List<Achievement> achievements = new List<Achievement>();

    public override void SetDefault()
    {
        currentScore = defaultScore;
        currentLevel = defaultLevel;
        for (int i = 0; i < achievements.Count; i++)
        {
            achievements[i].SetDefault();
        }
    }
}
