/*
 * ScriptableObject that logs and unloads itself through Resources.UnloadAsset when disabled,
 * unless mainData is set, and logs when it is destroyed.
 */
using UnityEngine;

public class MyObject : ScriptableObject
{
    public bool mainData;
    void OnDisable()
    {
        if(!mainData){
        Debug.Log("Destroy");
        Resources.UnloadAsset(this);
        }
    }
    void OnDestroy()
    {
        Debug.Log("Destroyed");
    }
}
