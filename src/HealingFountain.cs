/*
 * Respawns queued dead players by spending stored energy. Update refills energy up to maxEnergy,
 * tries a spawn and reports the value through EOnManaChanged, and AddPlayerToQueue also tries at
 * once. SpawnPlayer releases at most one player per call, oldest first, and only when energy
 * covers necessaryEnergyToSpawn.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UIElements;

public class HealingFountain : MonoBehaviour
{
    public GameEvent_Player spawnPlayer;
    public float energy;
    public float necessaryEnergyToSpawn;
    public float maxEnergy;
    public float energyFillingSpeed;

    public List<Player> queue;

    public event DOnManaChanged EOnManaChanged;
    public delegate void DOnManaChanged(float currentEnergy);

    public void AddPlayerToQueue(Player player)
    {
        queue.Add(player); 
        SpawnPlayer();
    }

    private void Update()
    {
        // Once energy sits at maxEnergy this block stops running, so no refill, spawn attempt or
        // change event happens until a spawn spends energy.
        if(energy < maxEnergy)
        {
            energy += energyFillingSpeed * Time.deltaTime;


            if(energy >= maxEnergy)
            {
                energy = maxEnergy;
            }


            if (energy >= necessaryEnergyToSpawn)
            {
                SpawnPlayer();
            }

            EOnManaChanged(energy);
        }
    }

    public void SpawnPlayer()
    {
        if(queue.Count > 0 && energy >= necessaryEnergyToSpawn)
        {
            spawnPlayer.Raise(queue[0]);
            queue.RemoveAt(0);
            energy -= necessaryEnergyToSpawn;
        }
    }

}
