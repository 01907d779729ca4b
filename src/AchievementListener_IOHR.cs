/*
 * Raises achievement conditions for the IOHR mode from one player's events. ListenPlayer hooks
 * kills, loot, spawn, death, damage and the PlayerLevelSetter level-up and resets stats;
 * ClearStats on spawn and after each death restarts the kill count, damage total, level and life
 * start time. Each death, and the game end treated like one, goes through CheckWithoutDie to
 * reward the finished life, and game end also checks whether the human finished first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UIElements;
using IOUtils;

[CreateAssetMenu(menuName = "IOUtils/GameModeUtils/GameModes/IOHR/AchievementListener")]
public class AchievementListener_IOHR : AchievementListener
{
    public StringVariable killEnemy;
    public StringVariable doNotDieFor90Seconds;
    public StringVariable reachLevel3;
    public StringVariable reachLevel5;
    public StringVariable collectLoot;
    public StringVariable finishTheGameAtFirstPlace;
    public StringVariable deal2000DamageWithoutDie;
    public StringVariable kill20EnemyWithoutDie;
    [ReadOnly]
    public int level;
    [ReadOnly]
    public int killedEnemyWithoutDie = 0;
    [ReadOnly]
    public float dealedDamageWithoutDie = 0;
    [ReadOnly]
    public float respawnTime = 0;

    [ReadOnly]
    public float dieTime = 0;

    public StringVariable healType;
    float lifeTime = 0;

    public override void ListenPlayer()
    {
        player.EOnKillEnemy += OnKillEnemy;
        player.EOnLootCollected += OnLootCollected;
        player.EOnSpawn += OnSpawn;
        player.EOnDie += OnPlayerDie;
        player.EOnDealedDamage += OnDealDamage;
        player.GetComponent<PlayerLevelSetter>().EOnPlayerLevelUp += OnPlayerLevelUp;
        ClearStats();
    }

    public override void UnregisterPlayer()
    {
        player.EOnKillEnemy -= OnKillEnemy;
        player.EOnLootCollected -= OnLootCollected;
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

    void ClearStats()
    {
        level = 1;
        // respawnTime marks the start of the life whose length CheckWithoutDie measures.
        respawnTime = Time.time;
        killedEnemyWithoutDie = 0;
        dealedDamageWithoutDie = 0;
        dieTime = 0;
    }
    public void OnLootCollected(Player source, DropData drop)
    {
        // Only loot whose collectable type differs from healType counts, so heal pickups raise
        // nothing.
        if(drop.dropItem.collectableType != healType)
            conditionOccured.Raise(collectLoot);
    }
    public void OnKillEnemy()
    {
        killedEnemyWithoutDie++;
        conditionOccured.Raise(killEnemy);
    }
    public void OnDealDamage(Spawnable target, float damage)
    {
        dealedDamageWithoutDie += damage;
    }
    public void OnPlayerLevelUp()
    {
        level++;
        if (level == 3)
            conditionOccured.Raise(reachLevel3);
        else if (level == 5)
            conditionOccured.Raise(reachLevel5);
    }
    public override void OnGameEnd()
    {
        // Must come before CheckWithoutDie: until now dieTime holds the 0 set by ClearStats, which
        // would make lifeTime negative.
        dieTime = Time.time;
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

    /// <summary>
    /// dieTime is stamped at a death and at game end, so lifeTime covers the life being checked.
    /// </summary>
    void CheckWithoutDie()
    {
        lifeTime = dieTime - respawnTime;

        // One raise per full 15 kills in the life: 32 kills give 32 / 15 = 2 raises.
        for (int i = 0; i < killedEnemyWithoutDie / 15; i++)
        {
            conditionOccured.Raise(kill20EnemyWithoutDie);
        }

        // A life from 10 s to 105 s gives lifeTime 95 and raises doNotDieFor90Seconds once.
        if(lifeTime >= 90)
            conditionOccured.Raise(doNotDieFor90Seconds);

        // The float total is truncated before dividing: 3200.7 damage becomes 3200, and 3200 /
        // 1500 gives 2 raises; under 1500 gives none.
        for(int i = 0; i < (int)dealedDamageWithoutDie / 1500; i++)
        {
            conditionOccured.Raise(deal2000DamageWithoutDie);
        }
    }

    void CheckRank()
    {
        int lastRank = scoreSetter.GetHumanRank();
        // The zero-based rank is shifted by one, so only a returned 0 raises
        // finishTheGameAtFirstPlace.
        lastRank++;

        if(lastRank == 1)
            conditionOccured.Raise(finishTheGameAtFirstPlace);
    }
}
