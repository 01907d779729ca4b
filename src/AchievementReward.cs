/*
 * Serializable reward bundle: an optional title, countable rewards and skins.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class AchievementReward
{
    public Title title;
    public List<Countable> countableRewards;
    public List<Skin> skins;
}
