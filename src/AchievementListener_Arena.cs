/*
 * Arena achievement listener that adds no members to its AchievementListener base.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/GameModeUtils/GameModes/Arena/AchievementListener")]
public class AchievementListener_Arena : AchievementListener
{
    
}
