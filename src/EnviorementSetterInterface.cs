/*
 * Scene component that instantiates the environment prefab from the EnviorementSetter asset, lets
 * the setter fill it, and hands the resulting spawn and drop sets to the global state manager.
 * Game events then route through it to the setter: spawning sets, respawning objects at once or
 * after 15 seconds, and respawning collected environment drops. Names in dontSpawnObjects block
 * later respawns until DestroyEnviorements clears them along with the world.
 */
using IOUtils;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnviorementSetterInterface : MonoBehaviour
{
    [ReadOnly] public EnviorementSetter enviorementSetter;
    [ReadOnly] public ModeEnviorement modeEnviorement;
    [ReadOnly] public GameObject enviorementTransform;

    public GlobalStateManager globalStateManager;
    public List<string> dontSpawnObjects;

    private void Awake()
    {
        // Starts empty each time, so any names set in the inspector are discarded.
        dontSpawnObjects = new List<string>();
    }

    public void SetEnviorement()
    {
        // The sets must exist before the global state manager receives them, so the setter runs
        // first.
        enviorementTransform = Instantiate(enviorementSetter.enviorementObject);
        modeEnviorement = enviorementTransform.GetComponent<ModeEnviorement>();
        enviorementSetter.SetEnviorement(modeEnviorement);

        globalStateManager.InitializeDrops(enviorementSetter.dropSets);
        globalStateManager.InitializePiecesAndBuilds(enviorementSetter.sets);
    }

    public void DisableAllEnviorement()
    {
        enviorementSetter.DisableAll();
    }

    public void SpawnEnviorementSet(StringVariable setName)
    {
        enviorementSetter.SpawnSet(setName);
    }

    public void DontSpawnObjeAnymore(string objeName)
    {
        dontSpawnObjects.Add(objeName);
    }

    public void OnDropObjeCollected(Drop drop)
    {
        if (drop.enviorementObje) enviorementSetter.SpawnDropObje(drop);
    }

    public void SpawnEnviorementObje(GameObject obje)
    {
        for (int i = 0; i < dontSpawnObjects.Count; i++)
        {
            // Blocked names are compared to the object's name, which is its pack name.
            if (dontSpawnObjects[i] == obje.name) return;
        }
        enviorementSetter.SpawnObje(obje);
    }

    public void SpawnEnviorementObjeAfter15Seconds(GameObject obje)
    {
        StartCoroutine(SpawnAfterTime(15f, obje));
    }

    public void SpawnPiece(TwoObject eatenPiece)
    {
        enviorementSetter.SpawnObje(eatenPiece.source);
        // Replaces the eaten piece first, then tells the eating player which piece it ate.
        eatenPiece.otherObject.GetComponent<Player>().PieceEaten(eatenPiece.source.GetComponent<Piece>());
    }

    public void DestroyEnviorements()
    {
        // Cleared so the next environment spawns every object again, and the pending respawns end
        // with this world.
        dontSpawnObjects.Clear();
        StopAllCoroutines();
        Destroy(enviorementTransform);
        enviorementSetter.DestroyEnviorements();
    }

    IEnumerator SpawnAfterTime(float time, GameObject enviorementObje)
    {
        yield return new WaitForSeconds(time);
        SpawnEnviorementObje(enviorementObje);
    }
}
