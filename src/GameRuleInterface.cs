/*
 * Routes scene events to the active GameRule and runs its timer events. SetGameRule stores the
 * rule, OnStartTimer starts the schedule, and each InvokeEvent raises one event and then schedules
 * the next. The chain stops when the list runs out, when OnGameEnd cancels it, or when GameEnded
 * has cleared gameStarted.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameRuleInterface : MonoBehaviour
{
    [ReadOnly]
    public GameRule gameRule;

    public GameEvent startGame;
    public GameEvent gameEnd;

    public GameEvent_float onTimerStarted;

    public ModeHelperSetter modeHelperSetter;

    [ReadOnly]
    public bool gameStarted;
    [ReadOnly]
    public bool timerStarted;

    private int index;

    public void SetGameRule(GameRule gameRule)
    {
        this.gameRule = gameRule;
        gameStarted = true;
    }

    public void PlayerDied(TwoObject death)
    {
        gameRule.SomebodyDied(death);
    }

    public void TimeIsUp()
    {
        gameRule.TimeIsUp();
    }

    public void PieceEaten(TwoObject twoObject)
    {
        gameRule.PieceEaten(twoObject);
    }

    public void OnPlayerRespawn(Player player)
    {
        gameRule.OnPlayerRespawn(player);
    }

    public void GameEndedWithSituation(StringVariable situation)
    {
        gameRule.GameEndedWithSituation(situation);

        // GameEnded is called by name one second after the rule handles the situation; it clears
        // gameStarted and raises gameEnd.
        Invoke("GameEnded", 1);
    }

    public void EndGameWithDelay(IntVariable delayTime)
    {
        StartCoroutine(EndDelay(delayTime));
    }
    private IEnumerator EndDelay(IntVariable delayTime)
    {
        yield return new WaitForSeconds(delayTime.value);
        gameRule.EndGameWithDelay();
    }

    private void GameEnded()
    {
        gameStarted = false;
        gameEnd.Raise();

    }

    public void CheckFirstTime()
    {
        modeHelperSetter.CheckModeHelperShowed();
    }

    /// <summary>
    /// index starts at -1 so the first StartTimerEvents call moves to entry 0. The last entry's
    /// time is raised as the total duration, so timerEvents must be non-empty and sorted by time.
    /// </summary>
    public void OnStartTimer()
    {
        index = -1;

        gameRule.SetGame();
        timerStarted = true;
        onTimerStarted.Raise(gameRule.timerEvents[gameRule.timerEvents.Count - 1].time);

        StartTimerEvents();
    }

    public void OnGameEnd()
    {
        timerStarted = false;
        CancelInvoke("InvokeEvent");
    }

    /// <summary>
    /// Entry times count from the start, so each delay is the gap to the previous entry: times 10,
    /// 30 and 60 give delays of 10, 20 and 30 seconds.
    /// </summary>
    public void StartTimerEvents()
    {
        if (gameRule.timerEvents.Count > index + 1 && timerStarted)
        {
            index++;
            if (index == 0)
                Invoke("InvokeEvent", gameRule.timerEvents[index].time);
            else
                Invoke("InvokeEvent", gameRule.timerEvents[index].time - gameRule.timerEvents[index - 1].time);
        }
    }

    public void InvokeEvent()
    {
        // After GameEnded, the pending event is dropped and no further event is scheduled.
        if (!gameStarted)
        {
            return;
        }

        gameRule.timerEvents[index].gameEvent.Raise();
        StartTimerEvents();
    }
}
