/*
 * Writes player preferences to PlayerPrefs as change events arrive, one key per extension
 * variable, and seeds all keys with defaults on first login. Skin changes go to the body or weapon
 * key by skin type.
 */
using UnityEngine;

public class PlayerPreferencesStorer : MonoBehaviour
{
    /// <summary>
    /// For using on first login.
    /// </summary>

    public StringVariable titleExtension;
    public StringVariable nameExtension;
    public StringVariable bodySkinExtension;
    public StringVariable weaponSkinExtension;
    public StringVariable elementExtension;

    public StringVariable bodyType; 
    public StringVariable weaponType;

    public Skin bodyDefaultSkin;
    public Skin weaponDefaultSkin;
    public Title defaultTitle;

    public StringVariable defaultElement;
    
    public void OnTitleChanged(Title newTitle)
    {
        PlayerPrefs.SetString(titleExtension, newTitle.title.value);
    }

    public void OnNameChanged(string newName)
    {
        // Names over 14 characters or containing an underscore, such as Hero_1, are dropped
        // silently.
        if (newName.Length > 14 || newName.Contains("_")) return;

        PlayerPrefs.SetString(nameExtension, newName);
    }

    public void OnSkinChanged(Skin skin)
    {
        // Skins of any other type are not stored.
        if (skin.skinType == bodyType)
        {
            PlayerPrefs.SetString(bodySkinExtension, skin.skinName);
        }
        else if(skin.skinType == weaponType)
        {
            PlayerPrefs.SetString(weaponSkinExtension, skin.skinName);
        }
    }

    public void OnElementChanged(StringVariable elementName)
    {
        PlayerPrefs.SetString(elementExtension, elementName.value);
    }

    public void OnFirstLogin()
    {
        PlayerPrefs.SetString(nameExtension.value, "Player");
        PlayerPrefs.SetString(bodySkinExtension.value, bodyDefaultSkin.skinName);
        PlayerPrefs.SetString(weaponSkinExtension.value, weaponDefaultSkin.skinName);
        PlayerPrefs.SetString(elementExtension.value, defaultElement.value);
        
        // With no default title an empty string is stored, which PlayerPreferencesSetter.SetTitle
        // reads as no title.
        if(defaultTitle != null)
        {
            PlayerPrefs.SetString(titleExtension.value, defaultTitle.title.value);
        }
        else
        {
            PlayerPrefs.SetString(titleExtension.value, string.Empty);
        }
    }

}
