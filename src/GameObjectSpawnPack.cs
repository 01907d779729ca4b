using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One environment object pack; spawnSetCounts holds one count per spawn event.
/// </summary>
[Serializable]
public class GameObjectSpawnPack
{
    public StringVariable packName;

    public int teamNo;

    public EnviorementObjeType enviorementObjeType;

    public GameObject parentObje;

    public GameObject obje;

    /// <summary>
    /// hangi alanlara spawnlanacağı
    /// </summary>
    public SpawnPack spawnPack;

    /// <summary>
    /// spawnlancak eleman sayısı (spawn-eventi sayısıyla aynı olmalı)
    /// </summary>
    public List<int> spawnSetCounts;
}
