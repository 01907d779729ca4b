/*
 * Turns one player's events into achievement conditions raised through conditionOccured for the IO
 * mode. ListenPlayer subscribes to the player and its PlayerLevelSetter and resets the stats, and
 * spawn and death reset them again, so the kill, piece and damage counters and the level all count
 * within a single life. A death, and the game end, cash in the current kill streak, and game end
 * also checks the final rank. UnregisterPlayer detaches the same handlers and clears player, so
 * player must still be set when it runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UIElements;
using IOUtils;

[CreateAssetMenu(menuName = "IOUtils/GameModeUtils/GameModes/IO/AchievementListener")]
public class AchievementListener_IO : AchievementListener
{
    public StringVariable killEnemy;
    public StringVariable kill3EnemyWithoutDie;
    public StringVariable collectPiece;
    public StringVariable finishGameAtFirst3;
    public StringVariable finishGameAtFirst;
    public StringVariable reachLevel3;
    public StringVariable reachLevel5;
    public StringVariable killEnemyWith90Health;

    [ReadOnly]
    public int level;
    [ReadOnly]
    public int elementLevel;
    [ReadOnly]
    public int collectedPieceWithoutDie = 0;
    [ReadOnly]
    public int killedEnemyWithoutDie = 0;
    [ReadOnly]
    public float dealedDamageWithoutDie = 0;
    [ReadOnly]
    public float respawnTime = 0;
    [ReadOnly]
    public float dieTime = 0;

    float lifeTime = 0;

    public override void ListenPlayer()
    {
        player.EOnKillEnemy += OnKilledEnemy;
        player.EOnPieceCollected += OnCollectedPiece;
        player.EOnSpawn += OnSpawn;
        player.EOnDie += OnPlayerDie;
        player.EOnDealedDamage += OnDealDamage;
        player.GetComponent<PlayerLevelSetter>().EOnPlayerLevelUp += OnPlayerLevelUp;
        ClearStats();
    }

    public override void UnregisterPlayer()
    {
        player.EOnKillEnemy -= OnKilledEnemy;
        player.EOnPieceCollected -= OnCollectedPiece;
        player.EOnSpawn -= OnSpawn;
        player.EOnDie -= OnPlayerDie;
        player.EOnDealedDamage -= OnDealDamage;
        player.GetComponent<PlayerLevelSetter>().EOnPlayerLevelUp -= OnPlayerLevelUp;
        player = null;
    }

    public void OnSpawn(Spawnable spawnable)
    {
        ClearStats();
    }

    public void OnKilledEnemy()
    {
        killedEnemyWithoutDie++;
        conditionOccured.Raise(killEnemy);

        // GetHealthRate is compared with 0.85, so a kill made at 85% health or more also raises
        // killEnemyWith90Health.
        if (player.healthSetter.GetHealthRate() >= 0.85f)
        {
            conditionOccured.Raise(killEnemyWith90Health);
        }
    }
    public void OnCollectedPiece(Player source, Piece piece)
    {
        collectedPieceWithoutDie++;
        conditionOccured.Raise(collectPiece);
    }
    public void OnDealDamage(Spawnable target, float damage)
    {
        dealedDamageWithoutDie += damage;
    }
    public void OnPlayerLevelUp()
    {
        // level restarts at 1 in ClearStats, so reachLevel3 fires on the second level-up of a life
        // and reachLevel5 on the fourth; later level-ups raise nothing.
        level++;
        if (level == 3)
            conditionOccured.Raise(reachLevel3);
        else if (level == 5)
            conditionOccured.Raise(reachLevel5);
    }

    void ClearStats()
    {
        level = 1;
        elementLevel = 1;
        respawnTime = Time.time;
        collectedPieceWithoutDie = 0;
        killedEnemyWithoutDie = 0;
        dealedDamageWithoutDie = 0;
        dieTime = 0;
    }

    public override void OnGameEnd()
    {
        // Checks run before UnregisterPlayer so the kills of the life still running at game end,
        // which no death has cashed in, are counted.
        CheckWithoutDie();
        CheckRank();
        UnregisterPlayer();
    }

    public override void OnLeaveGame()
    {
        UnregisterPlayer();
    }

    public void OnPlayerDie(GameObject source)
    {
        dieTime = Time.time;
        CheckWithoutDie();
        ClearStats();
    }

    void CheckWithoutDie()
    {
        // Integer division gives one raise per full set of three kills: 7 kills in one life give 7
        // / 3 = 2 raises.
        for(int i = 0; i < killedEnemyWithoutDie / 3; i++)
        {
            conditionOccured.Raise(kill3EnemyWithoutDie);
        }
    }

    void CheckRank()
    {
        int lastRank = scoreSetter.GetHumanRank();
        // GetHumanRank is treated as zero-based: a returned 0 becomes rank 1 and raises both
        // conditions, while 2 becomes 3 and raises only the top-three one.
        lastRank++;

        if (lastRank == 1)
            conditionOccured.Raise(finishGameAtFirst);
        if (lastRank <= 3)
            conditionOccured.Raise(finishGameAtFirst3);
    }
}
