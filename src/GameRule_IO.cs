/*
 * Rules for the IO mode: a death credits the killer and raises the delayed-respawn event for the
 * victim, time running out ends the game with the first listed end situation, and setup does
 * nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UIElements;

[CreateAssetMenu(menuName = "IOUtils/GameModeUtils/GameModes/IO/GameRule")]
public class GameRule_IO : GameRule
{
    [Header("Mode Specials")]
    public GameEvent_Player onPlayerRespawn;
    public GameEvent_Player onRespawnPlayerAfterThreeSeconds;
    public override void SomebodyDied(TwoObject death)
    {
        // otherObject is the killer and source the one that died, and both must carry a Player
        // component.
        death.otherObject.GetComponent<Player>().KilledEnemy();
        onRespawnPlayerAfterThreeSeconds.Raise(death.source.GetComponent<Player>());
    }

    public override void TimeIsUp()
    {
        gameEnded.Raise(gameEndedSituations[0]);
    }

    public override void SetGame()
    {

    }

    public override void GameEndedWithSituation(StringVariable situation)
    {
        
    }

    public override void PieceEaten(TwoObject pieceEaten)
    {
        Player player = pieceEaten.otherObject.GetComponent<Player>();
        // Here otherObject is the eating player and source the eaten piece.
        player.controller.OnCollectedPiece(pieceEaten.source.GetComponent<Piece>());
    }
}
