/*
 * Shared fields for loading and saving per-mode achievement progress.
 */
using UnityEngine;
using IOUtils;

public class AchievementIO : MonoBehaviour
{
    public AchievementData achievementData;
    public string achievementModeFileExtension;
    [ReadOnly] public HashAndTwoCountData modeAchievementData;
}
