/*
 * Calls Resources.UnloadUnusedAssets every time accumulated frame time reaches clearTime seconds.
 */
using UnityEngine;

public class GarbageAssetCleaner:MonoBehaviour
{
    public float clearTime;
    private float timer;
    
    void Update()
    {
        timer += Time.deltaTime;
        if (timer >=clearTime)
        {
            timer = 0f;
            Resources.UnloadUnusedAssets();
        }
    }

   
}
