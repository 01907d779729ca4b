/*
 * Shows the player's skins on the menu. Each ImageTypes pairs a skin type with an image, and a
 * changed skin updates every image whose type matches. On login the body skin and the weapon skin
 * are applied in turn.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ImageTypes
{
    public StringVariable skinType;
    public Image image;
}

public class MenuPlayerSkinChanger : MonoBehaviour
{
    public PlayerProfile playerProfile;
    public List<ImageTypes> imageTypes;

    public void OnLogin()
    {
        OnPlayerSkinChanged(playerProfile.bodySkin);
        OnPlayerSkinChanged(playerProfile.weaponSkin);
    }

    public void OnPlayerSkinChanged(Skin skin)
    {
        for (int i = 0; i < imageTypes.Count; i++)
        {
            if(skin.skinType == imageTypes[i].skinType)
            {
                imageTypes[i].image.sprite = skin.skinBirdviewImage;
            }
        }
    }
}
