/*
 * For each team, the prefab and the number of random players spawned in each wave; the length of
 * the outer list sets the number of teams.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]

public class TeamsSpawnSetCounts_Serializable
{
    public List<TeamsSpawnSetCounts> teamsSpawnSetCounts;

}

[Serializable]
public class TeamsSpawnSetCounts
{
    public GameObject playerObje;

    public List<int> spawnSetCounts;
}
