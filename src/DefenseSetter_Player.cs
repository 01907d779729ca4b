/*
 * Hides the base Awake, runs it, then resets defense whenever the player spawns.
 */
using UnityEngine;

public class DefenseSetter_Player : BaseDefenseSetter
{
    public Player player;
    protected new void Awake()
    {
        base.Awake();
        player.EOnSpawn += new IOUtils.Spawnable.DOnSpawn(OnSpawned);
    }
}
