/*
 * Restores saved player preferences: each Set method reads one PlayerPrefs string whose key is an
 * extension variable's value, finds the matching owned skin, element or title, and raises an event
 * with it. It searches playerInventory's current lists, so the inventory must already be loaded;
 * unmatched values raise nothing, except the name, which is always raised.
 */
using UnityEngine;

public class PlayerPreferencesSetter : MonoBehaviour
{
    public Inventory playerInventory;

    [Header("Extensions")]
    public StringVariable titleExtension;
    public StringVariable nameExtension;
    public StringVariable bodySkinExtension;
    public StringVariable weaponSkinExtension;
    public StringVariable elementExtension;

    [Header("Events")]
    public GameEvent_string playerNameChanged;
    public GameEvent_Skin playerSkinChanged;
    public GameEvent_StringVariable elementChanged;
    public GameEvent_Title titleChanged;
    
    string bodySkinName, weaponSkinName;
    string titleName;
    string playerName;
    string elementName;

    [Header("Skin Types")]
    public StringVariable bodyType, weaponType;

    [Header("Elements")]
    public StringVariable earthElement, fireElement, waterElement, windElement;

    public void FillPlayerPreferences()
    {
        SetPlayerName();
        SetBodySkin();
        SetWeaponSkin();
        SetElement();
        SetTitle();
    }

    private void SetPlayerName()
    {
        playerName = PlayerPrefs.GetString(nameExtension.value);
        playerNameChanged.Raise(playerName);
    }

    private void SetBodySkin()
    {
        bodySkinName = PlayerPrefs.GetString(bodySkinExtension.value);

        // Only skins in a root of the body type are matched, so an unowned saved skin raises no
        // event; each same-named skin in that root raises once.
        for (int i = 0; i < playerInventory.skinRoots.Count; i++)
        {
            if(playerInventory.skinRoots[i].type == bodyType)
            {
                for (int j = 0; j < playerInventory.skinRoots[i].skins.Count; j++)
                {
                    if (playerInventory.skinRoots[i].skins[j].skinName == bodySkinName)
                    {
                        playerSkinChanged.Raise(playerInventory.skinRoots[i].skins[j]);
                    }
                }
            }
        }
    }

    private void SetWeaponSkin()
    {
        // Same search as SetBodySkin, restricted to roots of the weapon type.
        weaponSkinName = PlayerPrefs.GetString(weaponSkinExtension.value);

        for (int i = 0; i < playerInventory.skinRoots.Count; i++)
        {
            if (playerInventory.skinRoots[i].type == weaponType)
            {
                for (int j = 0; j < playerInventory.skinRoots[i].skins.Count; j++)
                {
                    if (playerInventory.skinRoots[i].skins[j].skinName == weaponSkinName)
                    {
                        playerSkinChanged.Raise(playerInventory.skinRoots[i].skins[j]);
                    }
                }
            }
        }
    }

    private void SetElement()
    {
        elementName = PlayerPrefs.GetString(elementExtension.value);

        // The saved name is compared with the four element variables in order and the first match
        // is raised; an unknown or empty name raises nothing.
        if(elementName == earthElement)
        {
            elementChanged.Raise(earthElement);
        }
        else if(elementName == fireElement)
        {
            elementChanged.Raise(fireElement);
        }
        else if(elementName == waterElement)
        {
            elementChanged.Raise(waterElement);
        }
        else if(elementName == windElement)
        {
            elementChanged.Raise(windElement);
        }
    }

    private void SetTitle()
    {
        titleName = PlayerPrefs.GetString(titleExtension.value, string.Empty);

        // An empty string means no title, as written by PlayerPreferencesStorer when there is no
        // default title.
        if (titleName == string.Empty)
            return;

        for (int i = 0; i < playerInventory.titles.Count; i++)
        {
            // Every owned title with that value raises the event.
            if(playerInventory.titles[i].title.value == titleName)
            {
                titleChanged.Raise(playerInventory.titles[i]);
            }
        }
        
    }
}
