/*
 * Asset for one achievement tier: required score, reward, description and a collected flag, which
 * SetDefault clears.
 */
using IOUtils;
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/Achievement/Achievement")]
public class Achievement : Container
{
    public int necessaryScore;
    public AchievementReward reward;
    public string description;

    public bool collected;

    public override void SetDefault()
    {
        collected = false;
    }
}
