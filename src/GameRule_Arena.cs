/*
 * Arena rules: counts down remaining players as each distinct player dies, and credits the killer
 * with a kill and the on-kill effect. When one player remains, it raises a delayed end. Both the
 * delayed end and time running out end the game with the first situation.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/GameModeUtils/GameModes/Arena/GameRule")]
public class GameRule_Arena : GameRule
{
    [Header("Mode Specials")]
    public StringVariable humanType;
    public EffectPack onKillEffect;
    public GameEvent_IntVariable endGameEndWithDelay;
    public IntVariable delayTime;
    public GameEvent greetingEvent;

    private List<Player> deadPlayers;
    private Player killer;
    private Player dead;
    [ReadOnly] public int remainPlayer;

    public override void SomebodyDied(TwoObject death)
    {
        dead = death.source.GetComponent<Player>();
        // A repeated death of the same player is ignored, with no change to the count and no kill
        // credit.
        if (deadPlayers.Contains(dead))
        {
            return;
        }
        deadPlayers.Add(dead);
        remainPlayer--;
        killer = death.otherObject.GetComponent<Player>();
        killer.KilledEnemy();
        killer.globalEffectSetter.OnGlobalEffect(onKillEffect);
        if (remainPlayer == 1)
        {
            //kazanan var ve geri kalan player kazandı oyunu bitirelim.
            endGameEndWithDelay.Raise(delayTime);
        }
    }

    public override void EndGameWithDelay()
    {
        gameEnded.Raise(gameEndedSituations[0]);
    }

    public override void TimeIsUp()
    {
        gameEnded.Raise(gameEndedSituations[0]);
    }

    public override void SetGame()
    {
        // Starts from 16, so the end is requested after 15 distinct deaths.
        remainPlayer = 16;
        deadPlayers = new List<Player>();
    }

    public override void GameEndedWithSituation(StringVariable situation)
    {
        
    }

    public override void PieceEaten(TwoObject pieceEaten)
    {
        Player player = pieceEaten.otherObject.GetComponent<Player>();
        player.controller.OnCollectedPiece(pieceEaten.source.GetComponent<Piece>());
    }
}
