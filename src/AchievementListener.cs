/*
 * Base achievement asset with empty virtual hooks for game end, leaving and the game's result;
 * OnHumanOccured stores the reported human player, then calls ListenPlayer so subclasses can
 * subscribe to it.
 */
using UnityEngine;

public class AchievementListener : ScriptableObject
{
    [ReadOnly]
    public Player player;
    [ReadOnly]
    public ScoreSetter scoreSetter;
    public GameEvent_StringVariable conditionOccured;

    public virtual void SetScoreManager(ScoreSetter scoreSetter)
    {
        this.scoreSetter = scoreSetter;
    }

    public void OnHumanOccured(Player player)
    {
        this.player = player;
        ListenPlayer();
    }

    public virtual void GameEndedWithSituation(StringVariable situation)
    {
    }

    public virtual void ListenPlayer()
    {

    }

    public virtual void UnregisterPlayer()
    {

    }

    public virtual void OnGameEnd()
    {

    }

    public virtual void OnLeaveGame()
    {
    }

}
