/*
 * Minimal test rules: a death raises onPlayerRespawn for the victim at once with no killer credit,
 * time up returns straight to the menu, and pieces, setup and end situations are ignored.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UIElements;

[CreateAssetMenu(menuName = "IOUtils/GameModeUtils/GameModes/Test/GameRule")]
public class GameRule_Test : GameRule
{
    public GameEvent backDirectlyToMenu;
    public GameEvent_Player onPlayerRespawn;
    public override void GameEndedWithSituation(StringVariable situation)
    {

    }

    public override void PieceEaten(TwoObject pieceEaten)
    {

    }

    public override void SetGame()
    {

    }

    public override void SomebodyDied(TwoObject death)
    {
        onPlayerRespawn.Raise(death.source.GetComponent<Player>());
    }

    public override void TimeIsUp()
    {
        backDirectlyToMenu.Raise();
    }
}
