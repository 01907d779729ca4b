/*
 * Rules for the Mining mode: a death credits the killer's Player and raises the delayed-respawn
 * event for the victim, time running out ends the game with the first listed end situation, and an
 * eaten piece is handed to the eater's controller.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UIElements;

[CreateAssetMenu(menuName = "IOUtils/GameModeUtils/GameModes/Mining/GameRule")]
public class GameRule_Mining : GameRule
{
    [Header("GameRules")]
    public GameEvent_Player respawnPlayerAfterThreeSeconds;

    Player player;
    public override void GameEndedWithSituation(StringVariable situation)
    {

    }

    public override void PieceEaten(TwoObject pieceEaten)
    {
        player = pieceEaten.otherObject.GetComponent<Player>();
        player.controller.OnCollectedPiece(pieceEaten.source.GetComponent<Piece>());
    }

    public override void SetGame()
    {

    }

    public override void SomebodyDied(TwoObject death)
    {
        death.otherObject.GetComponent<Player>().KilledEnemy();
        respawnPlayerAfterThreeSeconds.Raise(death.source.GetComponent<Player>());
    }

    public override void TimeIsUp()
    {
        gameEnded.Raise(gameEndedSituations[0]);
    }
}
