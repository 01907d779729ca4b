/*
 * HRS boss rules: each death adds to the player's death count and removes a life. A team-1 death
 * of one of the three listed names ends the game with the first situation, which in turn raises
 * canPassLevel for bossName. A team-0 player reaching zero lives counts toward five, and the fifth
 * ends the game with the second situation.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/GameModeUtils/GameModes/HRS/GameRule")]
public class GameRule_Boss_HRS : GameRule
{
    [Header("GameRules")]
    public GameEvent_Player respawnPlayerAfterThreeSeconds;
    public GameEvent_StringVariable canPassLevel;

    public TeamPlayerLifes playerLifes;
    public StringVariable bossName;

    private Player player;
    private int playerCount;
    private int zeroedPlayerCount;
    private Player deathPlayer;

    public override void GameEndedWithSituation(StringVariable situation)
    {
        if (situation == gameEndedSituations[0])
        {
            canPassLevel.Raise(bossName);
        }
    }

    public override void PieceEaten(TwoObject pieceEaten)
    {
        player = pieceEaten.otherObject.GetComponent<Player>();
        player.controller.OnCollectedPiece(pieceEaten.source.GetComponent<Piece>());
    }

    public override void SetGame()
    {
        playerCount = 5;
        zeroedPlayerCount = 0;
    }

    public override void SomebodyDied(TwoObject death)
    {
        deathPlayer = death.source.GetComponent<Player>();
        deathPlayer.dieTime++;
        deathPlayer.remainLife--;
        if (deathPlayer.teamNo == 1)
        {
            // These are GameObject names; after the end is raised, the killer is still credited
            // below.
            if (deathPlayer.name == "Hybrid Rebel Seagent" || deathPlayer.name == "Hybrid Rebel Captain" || deathPlayer.name == "Hybrid Rebel Commander")
            {
                gameEnded.Raise(gameEndedSituations[0]);
            }
        }
        if (deathPlayer.teamNo == 0 && deathPlayer.remainLife == 0)
        {
            zeroedPlayerCount++;
            if (zeroedPlayerCount == 5)
            {
                gameEnded.Raise(gameEndedSituations[1]);
            }
            // A player out of lives is neither respawned nor counted as a kill.
            return;
        }

        death.otherObject.GetComponent<Player>().KilledEnemy();

        // Team-0 players with lives left are respawned; team-1 players never are.
        if (deathPlayer.teamNo == 0)
        {
            respawnPlayerAfterThreeSeconds.Raise(death.source.GetComponent<Player>());
        }
    }

    /// <summary>
    /// Running out of time ends the game the same way as losing all five players.
    /// </summary>
    public override void TimeIsUp()
    {
        gameEnded.Raise(gameEndedSituations[1]);
    }
}
