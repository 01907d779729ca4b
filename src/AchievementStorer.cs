/*
 * Saves the selected mode's progress to the file "/" plus mode name plus extension, with one entry
 * per root holding its type, level and score. OnModeSelected must set the mode before
 * StoreAchievementData runs. OnFirstLogin zeroes every root in every mode, selects and saves each
 * mode in turn, and raises the initialized event. The last mode stays selected afterwards.
 */
using UnityEngine;
using IOUtils;

public class AchievementStorer : AchievementIO
{
    public GameEvent onAchievementInitialized;

    [ReadOnly] public StringVariable currentModeName;
    [ReadOnly] public ModeAchievements currentMode;


    public void OnModeSelected(StringVariable selectedModeName)
    {
        currentModeName = selectedModeName;
        for (int i = 0; i < achievementData.modes.Count; i++)
        {
            if (selectedModeName == achievementData.modes[i].modeName)
            {
                currentMode = achievementData.modes[i];
                break;
            }
        }
    }

    public void StoreAchievementData()
    {
        modeAchievementData = new HashAndTwoCountData();
        // Entries are written in root order because the loader matches them to roots by index.
        for (int i = 0; i < currentMode.roots.Count; i++)
        {
            modeAchievementData.typeAndCountData.Add(new HashAndTwoCount(
                currentMode.roots[i].type.value, currentMode.roots[i].currentLevel, currentMode.roots[i].currentScore));
        }
        
        FileIO.WriteData("/" + currentModeName.value + achievementModeFileExtension, modeAchievementData);
    }


    public void OnFirstLogin()
    {
        for (int i = 0; i < achievementData.modes.Count; i++)
        {
            for (int j = 0; j < achievementData.modes[i].roots.Count; j++)
            {
                achievementData.modes[i].roots[j].currentLevel = 0;
                achievementData.modes[i].roots[j].currentScore = 0;
            }

            OnModeSelected(achievementData.modes[i].modeName);
            StoreAchievementData();
        }

        onAchievementInitialized.Raise();
        Debug.Log("Achievement Initialized");
    }
}
