/*
 * Hands out a random nickname and removes it from the asset's list, so no two callers get the same
 * name until PutBackName appends it again.
 */
using UnityEngine;

public class NicknamesManager : MonoBehaviour
{
    public NicknamesData data;
    public string GetName()
    {
        // The upper bound is exclusive, so any index in the list can come up; an empty list has no
        // valid index.
        int rnd = Random.Range(0,data.names.Count);
        string randomName = data.names[rnd];
        data.names.RemoveAt(rnd);
        return randomName;
    }
    public void PutBackName(string name)
    {
        data.names.Add(name);
    }
}
