/*
 * Builds and respawns the objects of a mode environment. SpawnAll, run through SetEnviorement,
 * instantiates every spawn pack and drop pack into sets whose index matches the pack's index,
 * splits each set into parts by spawnSetCounts, and names every object after its pack. SpawnSet
 * then activates the next part of the named pack's spawn and drop sets, while SpawnObje and
 * SpawnDropObje later place single objects again, finding their pack by object name. Positions
 * come from a spawn place picked by cumulative rate and a uniform point inside that place's scaled
 * rectangle. The scratch fields are shared across these calls and hold meaning only within one
 * call.
 */
using System.Collections.Generic;
using UnityEngine;
using IOUtils;

[CreateAssetMenu(menuName = "IOUtils/GameModeUtils/EnviorementSetter")]
public class EnviorementSetter : ScriptableObject
{
    public GameObject enviorementObject;
    public GameObject dropObject;
    /// <summary>
    /// Rebuilt by SpawnAll; sets[i] and dropSets[i] come from spawn pack i and drop pack i, which
    /// the range lookups rely on.
    /// </summary>
    public List<SpawnSet_EnviorementObje> sets;
    public List<SpawnSet_EnviorementObje> dropSets;
    [ReadOnly] public ModeEnviorement modeEnviorement;

    /// <summary>
    /// Scratch values reused by every method; each is written before it is read within the same
    /// call.
    /// </summary>
    private int setIndex;
    private Transform spawnRange;
    private float x, y;
    private GameObject enviorementObje;
    private SpawnSet_EnviorementObje set;
    private SpawnSetPart_EnviorementObje setParts;
    private List<GameObject> setObjects;
    private Spawnable spawnable;
    private float rand;

    public void SetEnviorement(ModeEnviorement modeEnviorement)
    {
        this.modeEnviorement = modeEnviorement;
        SpawnAll();
    }

    public void SpawnSet(StringVariable packName)
    {
        // A pack name not found gives -1, and the list is then left alone.
        setIndex = GetSetIndex(packName.value);
        if (setIndex != -1)
        {
            // Activates the part at currentSetNo and advances it, so each call moves to the next
            // part; more calls than parts index past the list and throw.
            for (int i = 0; i < sets[setIndex].parts[sets[setIndex].currentSetNo].setObjects.Count; i++)
            {
                sets[setIndex].parts[sets[setIndex].currentSetNo].setObjects[i].GetComponent<Spawnable>().FirstActivate();
            }
            sets[setIndex].currentSetNo++;
        }
        // The drop set is found by the same pack name among the drop packs.
        setIndex = dropSets.FindIndex(dropSet => dropSet.packName.value == packName.value);
        if (setIndex != -1)
        {
            for (int i = 0; i < dropSets[setIndex].parts[dropSets[setIndex].currentSetNo].setObjects.Count; i++)
            {
                dropSets[setIndex].parts[dropSets[setIndex].currentSetNo].setObjects[i].GetComponent<Drop>().Activate();
            }
            dropSets[setIndex].currentSetNo++;
        }
    }

    /// <summary>
    /// Example: a pack with spawnSetCounts 3 and 2 yields one set with two parts of 3 and 2
    /// objects, all created now; the lists are replaced, not appended to.
    /// </summary>
    public void SpawnAll()
    {
        sets = new List<SpawnSet_EnviorementObje>();
        dropSets = new List<SpawnSet_EnviorementObje>();
        for (int i = 0; i < modeEnviorement.enviorementSpawnPacks.Count; i++)
        {
            set = new SpawnSet_EnviorementObje(modeEnviorement.enviorementSpawnPacks[i].packName, modeEnviorement.enviorementSpawnPacks[i].teamNo, modeEnviorement.enviorementSpawnPacks[i].enviorementObjeType);
            for (int j = 0; j < modeEnviorement.enviorementSpawnPacks[i].spawnSetCounts.Count; j++)
            {
                setObjects = new List<GameObject>();
                for (int k = 0; k < modeEnviorement.enviorementSpawnPacks[i].spawnSetCounts[j]; k++)
                {
                    // A spawn place is drawn separately for each object.
                    spawnRange = GetSpawnRange(i);
                    // The point is uniform over the place's rectangle: position x 4 and scale x 10
                    // give x between -1 and 9.
                    x = Random.Range(-spawnRange.localScale.x / 2f + spawnRange.position.x, spawnRange.localScale.x / 2f + spawnRange.position.x);
                    y = Random.Range(-spawnRange.localScale.y / 2f + spawnRange.position.y, spawnRange.localScale.y / 2f + spawnRange.position.y);
                    enviorementObje = Instantiate(modeEnviorement.enviorementSpawnPacks[i].obje, new Vector3(x, y, 0f), Quaternion.identity, modeEnviorement.enviorementSpawnPacks[i].parentObje.transform);
                    // Naming the object after its pack is what SpawnObje and SpawnDropObje later
                    // use to find its set.
                    enviorementObje.name = modeEnviorement.enviorementSpawnPacks[i].packName;
                    enviorementObje.transform.SetParent(modeEnviorement.enviorementSpawnPacks[i].parentObje.transform);
                    setObjects.Add(enviorementObje);
                }
                setParts = new SpawnSetPart_EnviorementObje(setObjects);
                set.parts.Add(setParts);
            }
            sets.Add(set);
        }

        for (int i = 0; i < modeEnviorement.enviorementDropPacks.Count; i++)
        {
            // Drop sets keep only the pack name, and every drop object is the shared dropObject
            // prefab.
            set = new SpawnSet_EnviorementObje(modeEnviorement.enviorementDropPacks[i].packName);
            for (int j = 0; j < modeEnviorement.enviorementDropPacks[i].spawnSetCounts.Count; j++)
            {
                setObjects = new List<GameObject>();
                for (int k = 0; k < modeEnviorement.enviorementDropPacks[i].spawnSetCounts[j]; k++)
                {
                    spawnRange = GetDropSpawnRange(i);
                    x = Random.Range(-spawnRange.localScale.x / 2f + spawnRange.position.x, spawnRange.localScale.x / 2f + spawnRange.position.x);
                    y = Random.Range(-spawnRange.localScale.y / 2f + spawnRange.position.y, spawnRange.localScale.y / 2f + spawnRange.position.y);
                    enviorementObje = Instantiate(dropObject, new Vector3(x, y, 0f), Quaternion.identity, modeEnviorement.enviorementDropPacks[i].parentObje.transform);
                    // Without random, the first drop data is used; with it, any index can come up,
                    // since Random.Range over ints excludes the upper bound.
                    int type = 0;
                    if (modeEnviorement.enviorementDropPacks[i].random == true)
                    {
                        type = Random.Range(0, modeEnviorement.enviorementDropPacks[i].dropData.Count);
                    }
                    enviorementObje.GetComponent<Drop>().SetDropData(modeEnviorement.enviorementDropPacks[i].dropData[type],true);
                    // Marks the drop as part of the environment, which the interface checks before
                    // respawning it on collection.
                    enviorementObje.GetComponent<Drop>().enviorementObje = true;
                    enviorementObje.name = modeEnviorement.enviorementDropPacks[i].packName;
                    enviorementObje.transform.SetParent(modeEnviorement.enviorementDropPacks[i].parentObje.transform);
                    setObjects.Add(enviorementObje);
                }
                setParts = new SpawnSetPart_EnviorementObje(setObjects);
                set.parts.Add(setParts);
            }
            dropSets.Add(set);
        }
    }

    /// <summary>
    /// Only spawn-set objects are deactivated; drop objects keep their state.
    /// </summary>
    public void DisableAll()
    {
        for (int i = 0; i < sets.Count; i++)
        {
            for (int j = 0; j < sets[i].parts.Count; j++)
            {
                for (int k = 0; k < sets[i].parts[j].setObjects.Count; k++)
                {
                    sets[i].parts[j].setObjects[k].SetActive(false);
                }
            }
        }
    }

    public void SpawnObje(GameObject obje)
    {
        // Looks in the spawn sets first and falls back to the drop sets; a name in neither gives
        // index -1, and the range lookup then throws.
        setIndex = GetSetIndex(obje.name);
        if (setIndex == -1)
        {
            setIndex = GetDropSetIndex(obje.name);
            spawnRange = GetDropSpawnRange(setIndex);
        }
        else spawnRange = GetSpawnRange(setIndex);

        x = Random.Range(-spawnRange.localScale.x / 2f + spawnRange.position.x, spawnRange.localScale.x / 2f + spawnRange.position.x);
        y = Random.Range(-spawnRange.localScale.y / 2f + spawnRange.position.y, spawnRange.localScale.y / 2f + spawnRange.position.y);

        // An inactive object is moved and enabled; an active one is moved through its Rigidbody2D,
        // which it must have.
        if (!obje.activeSelf)
        {
            obje.transform.position = new Vector2(x, y);
            obje.SetActive(true);
        }
        else
            obje.GetComponent<Rigidbody2D>().MovePosition(new Vector2(x, y));
        // Objects without a Spawnable are only placed.
        spawnable = obje.GetComponent<Spawnable>();
        if (spawnable != null)
            spawnable.Spawn();
    }

    public void SpawnDropObje(Drop drop)
    {
        setIndex = GetDropSetIndex(drop.gameObject.name);
        spawnRange = GetDropSpawnRange(setIndex);
        x = Random.Range(-spawnRange.localScale.x / 2f + spawnRange.position.x, spawnRange.localScale.x / 2f + spawnRange.position.x);
        y = Random.Range(-spawnRange.localScale.y / 2f + spawnRange.position.y, spawnRange.localScale.y / 2f + spawnRange.position.y);
        drop.transform.position = new Vector2(x, y);
        // Non-random packs keep the drop's current data; random packs draw a new entry on each
        // respawn.
        if (modeEnviorement.enviorementDropPacks[setIndex].random == true)
        {
            drop.SetDropData(modeEnviorement.enviorementDropPacks[setIndex].dropData[Random.Range(0,
                                        modeEnviorement.enviorementDropPacks[setIndex].dropData.Count)], true);
        }
        drop.Activate();
    }

    private Transform GetSpawnRange(int index)
    {
        // Spawn rates must be cumulative and ascending, with the last as the total: with rates
        // 0.2, 0.5 and 1.0, a draw of 0.3 picks the second place.
        rand = Random.Range(0f, modeEnviorement.enviorementSpawnPacks[index].spawnPack.spawnPlaces[modeEnviorement.enviorementSpawnPacks[index].spawnPack.spawnPlaces.Count - 1].spawnRate);
        for (int i = 0; i < modeEnviorement.enviorementSpawnPacks[index].spawnPack.spawnPlaces.Count; i++)
        {
            if (rand < modeEnviorement.enviorementSpawnPacks[index].spawnPack.spawnPlaces[i].spawnRate)
            {
                return modeEnviorement.enviorementSpawnPacks[index].spawnPack.spawnPlaces[i].place.transform;
            }
        }
        // Reached only when no rate exceeds the draw; null is returned after the log.
        Debug.Log("<color=red>ERROR: EnviorementSetter.GetPieceSpawnTransform()</color>");
        return null;
    }

    private Transform GetDropSpawnRange(int index)
    {
        // Same weighted pick as GetSpawnRange, over the drop pack's places.
        rand = Random.Range(0f, modeEnviorement.enviorementDropPacks[index].spawnPack.spawnPlaces[modeEnviorement.enviorementDropPacks[index].spawnPack.spawnPlaces.Count - 1].spawnRate);
        for (int i = 0; i < modeEnviorement.enviorementDropPacks[index].spawnPack.spawnPlaces.Count; i++)
        {
            if (rand < modeEnviorement.enviorementDropPacks[index].spawnPack.spawnPlaces[i].spawnRate)
            {
                return modeEnviorement.enviorementDropPacks[index].spawnPack.spawnPlaces[i].place.transform;
            }
        }
        Debug.Log("<color=red>ERROR: EnviorementSetter.GetPieceSpawnTransform()</color>");
        return null;
    }

    /// <summary>
    /// Logs on a miss, unlike GetSetIndex, which SpawnObje probes first and which misses for every
    /// drop.
    /// </summary>
    public int GetDropSetIndex(string packName)
    {
        for (int i = 0; i < dropSets.Count; i++)
        {
            if (dropSets[i].packName.value == packName)
            {
                return i;
            }
        }
        Debug.Log("<color=red>ERROR: EnviorementSetter.GetDropSetIndex()</color>");
        return -1;
    }

    private int GetSetIndex(string packName)
    {
        for (int i = 0; i < sets.Count; i++)
        {
            if (sets[i].packName.value == packName)
            {
                return i;
            }
        }
        return -1;
    }

    public void DestroyEnviorements()
    {

    }
}

/// <summary>
/// Serializable pairing of a piece type and its color with a list of sizes and the piece count for
/// each.
/// </summary>
[System.Serializable]
public class PieceData
{
    public StringVariable type;
    public Color typeColor;
    public List<SizePieceCount> sizePieceCounts;
}

/// <summary>
/// One size value and how many pieces have it.
/// </summary>
[System.Serializable]
public class SizePieceCount
{
    public FloatVariable size;
    public int pieceCount;
}
