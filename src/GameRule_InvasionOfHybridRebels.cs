/*
 * Rules for the IOHR mode, where team 0 holds the players and other teams are enemies. SetGame
 * resets the tallies and seeds the enemy counter; each enemy death counts it down and ends the
 * game with situation 0 at 0, while team-0 deaths queue a respawn and end the game with situation
 * 1 when all totalPlayerCount players are down at once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UIElements;

[CreateAssetMenu(menuName = "IOUtils/GameModeUtils/GameModes/IOHR/GameRule")]
public class GameRule_InvasionOfHybridRebels : GameRule
{
    [Header("GameRules")]
    public GameEvent_Player addPlayerToRespawnQueue;
    public GameEvent decreaseCounter;
    public GameEvent activateCounter;
    public GameEvent_IntVariable setCounter;
    public IntVariable totalEnemyCount;

    public int totalPlayerCount;

    [ReadOnly]
    public int counter;
    Player player;
    Player killer;
    Player death;
    bool gameFinished = false;
    int deadPlayers = 0;

    public override void PieceEaten(TwoObject pieceEaten)
    {
        player = pieceEaten.otherObject.GetComponent<Player>();
        player.controller.OnCollectedPiece(pieceEaten.source.GetComponent<Piece>());
    }

    public override void SomebodyDied(TwoObject death)
    {
        killer = death.otherObject.GetComponent<Player>();
        // Only team-0 killers get kill credit; enemies killing players earn nothing.
        if(killer.teamNo == 0)
        {
            killer.KilledEnemy();
        }

        if (death.source.GetComponent<Player>().teamNo == 0)
        {
            deadPlayers++;
            // deadPlayers counts players down right now, since OnPlayerRespawn lowers it: with
            // totalPlayerCount 2, a death, a respawn and another death leave it at 1, so play goes
            // on.
            if (deadPlayers == totalPlayerCount)
            {
                gameEnded.Raise(gameEndedSituations[1]);
            }
            addPlayerToRespawnQueue.Raise(death.source.GetComponent<Player>());
        }
        else
        {
            decreaseCounter.Raise();
            counter--;
            // gameFinished stops a second end event when more enemies die after the counter passes
            // 0.
            if (counter <= 0 && !gameFinished)
            {
                gameFinished = true;
                gameEnded.Raise(gameEndedSituations[0]);
            }
        }
    }
    public override void OnPlayerRespawn(Player player)
    {
        deadPlayers--;
    }
    public override void GameEndedWithSituation(StringVariable situation)
    {

    }
    public override void SetGame()
    {
        deadPlayers = 0;
        gameFinished = false;
        activateCounter.Raise();
        setCounter.Raise(totalEnemyCount);
        counter = totalEnemyCount.value;
    }

    public override void TimeIsUp()
    {
        Debug.Log("Game Ended by Ending Time");
        gameEnded.Raise(gameEndedSituations[1]);
    }
}
