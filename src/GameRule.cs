/*
 * Abstract ScriptableObject base for a mode's rules. GameRuleInterface forwards deaths, timeouts,
 * eaten pieces, end situations and respawns to it and schedules its timerEvents in list order.
 * EndGameWithDelay and OnPlayerRespawn do nothing unless a subclass overrides them.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class GameRule : ScriptableObject
{
    public GameEvent_StringVariable gameEnded;

    [Header("Game End Situations")]
    public List<StringVariable> gameEndedSituations;

    [Header("Timer Events")]
    public List<TimerEvents> timerEvents;

    public abstract void SomebodyDied(TwoObject death);

    public abstract void TimeIsUp();

    public abstract void PieceEaten(TwoObject pieceEaten);

    public abstract void GameEndedWithSituation(StringVariable situation);

    public abstract void SetGame();

    public virtual void EndGameWithDelay() { }

    public virtual void OnPlayerRespawn(Player player) { }
}
