/*
 * Lists of spawn waves for each team, built by PlayerSpawner.SpawnPlayers and read by ActivateSet
 * as teams[team].spawnSets[wave]. The constructors start both lists empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Teams
{
    public List<TeamSpawnSet> teams;
    public Teams()
    {
        this.teams = new List<TeamSpawnSet>();
    }
}
[Serializable]
public class TeamSpawnSet
{
    public List<SpawnSet> spawnSets;
    public TeamSpawnSet()
    {
        this.spawnSets = new List<SpawnSet>();
    }
}
