/*
 * Asset listing game modes; each pairs a mode name, button sprite and display name with its
 * achievement roots. SetDefault changes nothing.
 */
using System.Collections.Generic;
using IOUtils;
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/Achievement/AchievementData")]
public class AchievementData : Container
{
    public List<ModeAchievements> modes;

    public override void SetDefault()
    {
    }
}

[System.Serializable]
public class ModeAchievements
{
    public StringVariable modeName;
    public Sprite buttonImage;
    public string modeDisplayName;
    public List<AchievementRoot> roots;
}
