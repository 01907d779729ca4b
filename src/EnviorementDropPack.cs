using System;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class EnviorementDropPack
{
    /// <summary>
    /// A named set of drops placed at the pack's spawn places, one count per spawn event.
    /// </summary>
    public StringVariable packName;

    public GameObject parentObje;

    public bool random;

    /// <summary>
    /// miktar, item
    /// </summary>
    public List<DropData> dropData;

    /// <summary>
    /// hangi alanlara spawnlanacağı
    /// </summary>
    public SpawnPack spawnPack;

    /// <summary>
    /// spawnlancak eleman sayısı (spawn-eventi sayısıyla aynı olmalı)
    /// </summary>
    public List<int> spawnSetCounts;

}
