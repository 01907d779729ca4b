/*
 * Nested data for fixed-position players, indexed by team, then spawn wave, then player, in the
 * same order as the loops in PlayerSpawner.SpawnPlayers.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

[Serializable]
public class NonRandomPlayers
{
    public List<TeamNonRandomSpawnSets> teamsNonRandoms = new List<TeamNonRandomSpawnSets>();
}
[Serializable]
public class TeamNonRandomSpawnSets
{
    public List<NonRandomSpawnSet> teamNonRandomSpawnSets = new List<NonRandomSpawnSet>();
}
[Serializable]
public class NonRandomSpawnSet
{
    public List<NonRandomPlayer> nonRandomSpawnSetPlayers = new List<NonRandomPlayer>();
}
[Serializable]
public class NonRandomPlayer
{
    /// <summary>
    /// Offset from the player parent; rotation is in degrees around z and is applied to the body.
    /// </summary>
    public Vector3 position;
    public float rotation;
    public GameObject obje;
}
