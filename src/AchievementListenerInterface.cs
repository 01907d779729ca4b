/*
 * Connects a mode's achievement listener to the game: SetModeListener hands it the score setter
 * and subscribes it to human-player arrival, and the end and leave calls pass the news on, then
 * unsubscribe it.
 */
using UnityEngine;

public class AchievementListenerInterface : MonoBehaviour
{
    public Game game;
    public ScoreSetter scoreSetter;
    [ReadOnly]
    public AchievementListener modeAchievementListener;

    public void SetModeListener(AchievementListener modeListener)
    {
        modeAchievementListener = modeListener;
        modeAchievementListener.SetScoreManager(scoreSetter);
        game.EOnHumanOccured += new Game.DOnHumanOccured(modeAchievementListener.OnHumanOccured);
        modeAchievementListener.player = null;
    }

    public void OnGameEnd()
    {
        modeAchievementListener.OnGameEnd();
        // Removing a freshly built delegate works because delegates with the same target and
        // method compare equal; SetModeListener must have run first.
        game.EOnHumanOccured -= new Game.DOnHumanOccured(modeAchievementListener.OnHumanOccured);
    }

    public void OnLeaveGame()
    {
        modeAchievementListener.OnLeaveGame();
        game.EOnHumanOccured -= new Game.DOnHumanOccured(modeAchievementListener.OnHumanOccured);
    }

    public void GameEndedWithSituation(StringVariable situation)
    {
        modeAchievementListener.GameEndedWithSituation(situation);
    }
}
