/*
 * Records whether the listened player dies during an HRS match. When the game ends with the win
 * situation, it raises the boss-kill condition, and also the no-death condition if no death was
 * recorded. ListenPlayer clears the flag and subscribes OnDie; ending or leaving the game
 * unsubscribes and drops the player.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/GameModeUtils/GameModes/HRS/AchievementListener")]
public class AchievementListener_HRS : AchievementListener
{
    public StringVariable doNotDie;
    public StringVariable killBoss;
    [ReadOnly] public bool died;
    public StringVariable win;

    public override void ListenPlayer()
    {
        player.EOnDie += OnDie;
        died = false;
    }

    public override void UnregisterPlayer()
    {
        player.EOnDie -= OnDie;
        player = null;
    }

    public void OnDie(GameObject source)
    {
        died = true;
    }

    public override void OnGameEnd()
    {
        UnregisterPlayer();
    }

    public override void OnLeaveGame()
    {
        UnregisterPlayer();
    }

    public override void GameEndedWithSituation(StringVariable situation)
    {
        if (situation == win)
        {
            conditionOccured.Raise(killBoss);
            if (!died) conditionOccured.Raise(doNotDie);
        }
    }
}
