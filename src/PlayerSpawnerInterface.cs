/*
 * Scene-side wrapper around the mode's PlayerSpawner asset. It forwards spawn, respawn, disable
 * and despawn requests and keeps count of how many spawn waves have been activated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerSpawnerInterface : MonoBehaviour
{
    [ReadOnly]
    public PlayerSpawner playerSpawner;

    public int currentSetNo;

    public void Set(PlayerSpawner playerSpawner)
    {
        this.playerSpawner = playerSpawner;
        // A newly assigned spawner starts again at wave 0.
        currentSetNo = 0;
    }
    public void SpawnPlayerAfterThreeSeconds(Player player)
    {
        // The coroutine waits 10 seconds before moving and spawning the player.
        StartCoroutine(SpawnPlayerAfterTime(player, 10));
    }

    public void SpawnPlayers()
    {

    }

    public void SpawnPlayer(Player player)
    {
        playerSpawner.SpawnPlayer(player);
        player.Spawn();
    }

    public void DisablePlayers()
    {
        playerSpawner.DisablePlayers();
    }
    public void DespawnPlayers()
    {
        playerSpawner.DespawnPlayers();
    }

    public void OnGameStarted()
    {
        playerSpawner.OnGameStart();
    }

    private IEnumerator SpawnPlayerAfterTime(Player player, float time)
    {
        yield return new WaitForSeconds(time);
        SpawnPlayer(player);
    }

    public void OnModeEnviorementCreated(List<SpawnPack> spawnPlaces, GameObject modePoistion)
    {
        playerSpawner.SetSpawnArea(spawnPlaces, modePoistion);
    }

    public void OnSpawnSet()
    {
        // Activates the current wave and then advances the counter, so successive calls activate
        // waves 0, 1, 2 and so on.
        playerSpawner.ActivateSet(currentSetNo++);
    }
}
