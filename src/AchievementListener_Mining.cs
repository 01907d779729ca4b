/*
 * Raises achievement conditions for the Mining mode from one player's events. ListenPlayer hooks
 * kills, loot, spawn, death, lode destruction and level-ups and resets the counters; spawning and
 * dying reset them too, so level, kills and destroyed lodes count within one life. Game end checks
 * the final rank, runs the death handler once to reward the kill streak still in progress, then
 * detaches the handlers and clears player.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UIElements;
using IOUtils;

[CreateAssetMenu(menuName = "IOUtils/GameModeUtils/GameModes/Mining/AchievementListener")]
public class AchievementListener_Mining : AchievementListener
{
    public StringVariable finishGameAtFirst3;
    public StringVariable finishGameAtFirst;
    public StringVariable reachLevel3;
    public StringVariable reachLevel5;
    public StringVariable destroyLode;
    public StringVariable collectEssence;
    public StringVariable kill3EnemyWithoutDie;
    public StringVariable destroy5Lode;

    [ReadOnly]
    public int level;
    [ReadOnly]
    public int destroyedLode;
    [ReadOnly]
    public int killedEnemyWithoutDie = 0;

    public StringVariable healType;


    public override void ListenPlayer()
    {
        player.EOnKillEnemy += OnKillEnemy;
        player.EOnLootCollected += OnLootCollected;
        player.EOnSpawn += OnSpawn;
        player.EOnDie += OnPlayerDie;
        player.EOnLodeDestroyed += OnLodeDestroyed;
        player.GetComponent<PlayerLevelSetter>().EOnPlayerLevelUp += OnPlayerLevelUp;

        ClearStats();
    }

    public override void UnregisterPlayer()
    {
        player.EOnKillEnemy -= OnKillEnemy;
        player.EOnLootCollected -= OnLootCollected;
        player.EOnSpawn -= OnSpawn;
        player.EOnDie -= OnPlayerDie;
        player.EOnLodeDestroyed -= OnLodeDestroyed;
        player.GetComponent<PlayerLevelSetter>().EOnPlayerLevelUp -= OnPlayerLevelUp;

        player = null;
    }

    public override void OnGameEnd()
    {
        CheckRank();
        // Passing null works because OnPlayerDie never reads source; it flushes the current kill
        // streak and resets the counters.
        OnPlayerDie(null);
        UnregisterPlayer();
    }

    public override void OnLeaveGame()
    {
        UnregisterPlayer();
    }

    public void OnSpawn(Spawnable spawnable)
    {
        ClearStats();
    }
    void ClearStats()
    {
        level = 1;
        killedEnemyWithoutDie = 0;
        destroyedLode = 0;
    }

    public void OnPlayerDie(GameObject source)
    {
        // One raise per full three kills in the life: 8 kills give 8 / 3 = 2 raises.
        for (int i = 0; i < killedEnemyWithoutDie / 3; i++)
        {
            conditionOccured.Raise(kill3EnemyWithoutDie);
        }
        
        ClearStats();
    }

    public void OnKillEnemy()
    {
        // Kills only feed the streak check at death or game end; no per-kill condition is raised.
        killedEnemyWithoutDie++;
    }

    public void OnPlayerLevelUp()
    {
        level++;
        // level starts at 1 each life, so the second and fourth level-ups of a life raise
        // reachLevel3 and reachLevel5.
        if (level == 3)
            conditionOccured.Raise(reachLevel3);
        else if (level == 5)
            conditionOccured.Raise(reachLevel5);
    }

    /// <summary>
    /// Lodes count from 0 per life, so the fifth in one life raises destroy5Lode.
    /// </summary>
    public void OnLodeDestroyed(Player source)
    {
        destroyedLode++;
        conditionOccured.Raise(destroyLode);
        if (destroyedLode == 5)
            conditionOccured.Raise(destroy5Lode);
    }

    public void OnLootCollected(Player source, DropData drop)
    {
        // Any collected loot other than healType counts as essence.
        if (drop.dropItem.collectableType != healType)
            conditionOccured.Raise(collectEssence);
    }

    void CheckRank()
    {
        int lastRank = scoreSetter.GetHumanRank();
        // Zero-based rank: 0 becomes 1 and raises both conditions, while 1 or 2 raise only
        // finishGameAtFirst3.
        lastRank++;

        if (lastRank == 1)
            conditionOccured.Raise(finishGameAtFirst);
        if (lastRank <= 3)
            conditionOccured.Raise(finishGameAtFirst3);
    }
}
