/*
 * The spawn places of one team or pack, picked by their running spawnRate totals.
 */
using System.Collections.Generic;
using System;

[Serializable]
public class SpawnPack
{
    public List<SpawnPlace> spawnPlaces;
}
