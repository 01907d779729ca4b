/*
 * Shared lookup point for skins in the assigned InventoryData, either by root type and skin name
 * or at random within a type.
 */
using UnityEngine;
using TMPro;

public class CollectableManager : MonoBehaviour
{
    public static CollectableManager instance = null;

    public InventoryData collectableData;

    private void Awake()
    {
        // The first instance to awake becomes the shared one; later ones remove only this
        // component, not their GameObject.
        if (instance == null)
        {
            instance = this;
        }

        if (instance != this)
        {
            Destroy(this);
        }
    }

    public Skin GetSkinByName(StringVariable type,StringVariable skinName)
    {
        for (int i = 0; i < collectableData.skinRoots.Count; i++)
        {
            // Only the first root whose type value matches is searched, because the loop breaks
            // after it whether or not a skin was found.
            if(collectableData.skinRoots[i].type.value == type)
            {
                for (int j = 0; j < collectableData.skinRoots[i].skins.Count; j++)
                {
                    if(collectableData.skinRoots[i].skins[j].skinName == skinName)
                    {
                        return collectableData.skinRoots[i].skins[j];
                    }
                }

                break;
            }
        }
        return null;
    }

    public Skin GetRandSkin(StringVariable type)
    {
        for (int i = 0; i < collectableData.skinRoots.Count; i++)
        {
            if(collectableData.skinRoots[i].type == type)
            {

                // The int overload of Random.Range excludes the upper bound, giving an index from
                // 0 to Count-1, so the root needs at least one skin.
                int selectedSkinIndex = Random.Range(0, collectableData.skinRoots[i].skins.Count);
                return collectableData.skinRoots[i].skins[selectedSkinIndex];

            }
        }

        Debug.Log("ERROR: Skin type does not exists");
        return null;
    }
}
