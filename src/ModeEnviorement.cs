/*
 * Scene component holding a mode's player parent, its background and the spawn packs that the
 * spawner reads by team index.
 */
using System.Collections.Generic;
using UnityEngine;

public class ModeEnviorement : MonoBehaviour
{
    public Transform playerParent;

    public Transform modeBackground;

    public List<SpawnPack> teamSpawnPacks;

    public List<GameObjectSpawnPack> enviorementSpawnPacks;

    public List<EnviorementDropPack> enviorementDropPacks;
}
