/*
 * Loads each mode's saved progress from the file "/" plus mode name plus extension into its roots,
 * then raises the loaded event once.
 */
using UnityEngine;
using UnityEngine.UI;
using IOUtils;

public class AchievementDataFiller : AchievementIO
{
    public GameEvent onAchievementDataLoaded;


    public void FillAchievements()
    {
        for (int i = 0; i < achievementData.modes.Count; i++)
        {
            modeAchievementData = (HashAndTwoCountData)FileIO.ReadData("/" + (string)achievementData.modes[i].modeName +
                                                                       achievementModeFileExtension);
            // Entries are matched to roots by index, so saved order must match root order.
            for (int j = 0; j < achievementData.modes[i].roots.Count; j++)
            {
                achievementData.modes[i].roots[j].currentLevel = modeAchievementData.typeAndCountData[j].level;
                achievementData.modes[i].roots[j].currentScore = modeAchievementData.typeAndCountData[j].score;
            }
        }

        onAchievementDataLoaded.Raise();
    }
}
