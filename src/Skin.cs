/*
 * Collectable skin asset: its type, name, shop and bird-view images, effects and the sprite parts
 * it supplies.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

[CreateAssetMenu(menuName = "IOUtils/SkinUtils/Skin")]
public class Skin :Collectable
{
    public StringVariable skinType;
    public string skinName;
    public Sprite skinShopImage;
    public Sprite skinBirdviewImage;
    public List<Effect> skinEffects;
    public List<SkinPart> skinParts;

    public bool collected;

    /// <summary>
    /// Returns the first part whose partType and type both match by ==, or null when none does.
    /// </summary>
    public SkinPart GetSkinPart(StringVariable partType, StringVariable type)
    {
        for (int i = 0; i < skinParts.Count; i++)
        {
            if (skinParts[i].partType == partType && skinParts[i].type == type)
            {
                return skinParts[i];
            }
        }
        return null;
    }
}
