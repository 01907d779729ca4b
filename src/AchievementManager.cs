/*
 * Tracks achievement progress for the selected mode and reports which modes have a tier ready to
 * collect. OnModeSelected picks the active mode, and AchievementConditionOccured scores the
 * matching roots in it. CheckAchievment scans every mode and raises paired yes and no events, both
 * per mode and globally.
 */
using UnityEngine;
using IOUtils;
using UnityEngine.UI;

[System.Serializable]
public class AchievementManager : MonoBehaviour
{
    public AchievementData achievementData;
    [ReadOnly] public ModeAchievements activeMode;

    public GameEvent thereIsAchievementGlobal;
    public GameEvent thereIsNoAchievementGlobal;

    public GameEvent_StringVariable thereIsAchievementForMode;
    public GameEvent_StringVariable thereIsNoAchievementForMode;

    public GameEvent_Achievement achievementGained;

    /// <summary>
    /// Scratch reference reused by the scoring loop.
    /// </summary>
    private AchievementRoot root;

    private bool globalEventFired;
    private bool modeEventFired;

    /// <summary>
    /// If no mode name matches, activeMode keeps its previous value.
    /// </summary>
    public void OnModeSelected(StringVariable selectedModeName)
    {
        for (int i = 0; i < achievementData.modes.Count; i++)
        {
            if (selectedModeName == achievementData.modes[i].modeName)
            {
                activeMode = achievementData.modes[i];
                break;
            }
        }
    }

    /// <summary>
    /// Every root in the active mode whose type matches gets one point, so duplicate types all
    /// score. The point that brings a root to its current tier's score raises that tier as gained.
    /// </summary>
    public void AchievementConditionOccured(StringVariable rootType)
    {
        for (int i = 0; i < activeMode.roots.Count; i++)
        {
            root = activeMode.roots[i];
            if (root.type == rootType)
            {
                root.currentScore++;
                // The equality test means that with a required score of 5, the step from 4 to 5
                // raises the event and a later step to 6 does not.
                if (root.currentLevel < root.achievements.Count && root.currentScore == root.achievements[root.currentLevel].necessaryScore)
                {
                    achievementGained.Raise(root.achievements[root.currentLevel]);
                }
            }
        }
    }

    public void CheckAchievment()
    {
        globalEventFired = false;

        // In each mode, the first root whose current tier is reached raises that mode's event and
        // ends the scan of that mode; a mode with no such root gets the no event. The global yes
        // event fires at most once, and the global no event fires only if no mode had a ready
        // tier.
        for (int i = 0; i < achievementData.modes.Count; i++)
        {
            modeEventFired = false;
            for (int j = 0; j < achievementData.modes[i].roots.Count; j++)
            {
                if (achievementData.modes[i].roots[j].currentLevel < achievementData.modes[i].roots[j].achievements.Count &&
                    achievementData.modes[i].roots[j].currentScore >= achievementData.modes[i].roots[j].achievements[achievementData.modes[i].roots[j].currentLevel].necessaryScore)
                {
                    if (!globalEventFired)
                    {
                        globalEventFired = true;
                        thereIsAchievementGlobal.Raise();
                    }
                    
                    thereIsAchievementForMode.Raise(achievementData.modes[i].modeName);
                    modeEventFired = true;
                    break;
                }
            }

            if (!modeEventFired)
            {
                thereIsNoAchievementForMode.Raise(achievementData.modes[i].modeName);
            }
        }

        if (!globalEventFired)
        {
            thereIsNoAchievementGlobal.Raise();
        }
    }
}
