/*
 * Applies a profile to a player object: SetProfile starts a fresh PlayerProfile, collects child
 * BodyPart components, then sets name, skins, title and backpack before raising
 * EOnWearablesAttached. Because fields are copied into the new profile, later edits here never
 * change the passed one. On destroy, bot players hand their name to EOnPutbackName subscribers.
 */
using System;
using TMPro;
using UnityEngine;

public class PlayerProfileSetter : MonoBehaviour
{
    public delegate void DOnPutbackName(string name);
    public event DOnPutbackName EOnPutbackName;

    public Player player;

    [ReadOnly]
    [KeepValueOnTest]
    public PlayerProfile playerProfile;

    public TextMeshPro playerName;

    [ReadOnly]
    public BodyPart[] bodyParts;

    public StringVariable botType;

    private SkinPart sp;

    public delegate void DOnWearablesAttached();
    public event DOnWearablesAttached EOnWearablesAttached;


    void OnDestroy()
    {
        PutbackName();
    }

    public void PutbackName()
    {
        if (player != null && player.playerType == botType)
        {
            EOnPutbackName?.Invoke(playerProfile.name);
        }

    }

    public void SetProfile(PlayerProfile profile)
    {
        playerProfile = new PlayerProfile();

        // Must be gathered before ChangePlayerSkin, which loops over this array.
        bodyParts = GetComponentsInChildren<BodyPart>();
        ChangePlayerName(profile.name);
        ChangePlayerSkin(profile.bodySkin, profile.weaponSkin);
        ChangeTitle(profile.title);
        SetBackPack(profile.inventoryItemPack);
        // Invoked without a null check, so at least one subscriber must be attached before
        // SetProfile runs.
        EOnWearablesAttached.Invoke();

    }

    public void SetBackPack(InventoryItemPack itemPack)
    {
        playerProfile.inventoryItemPack = itemPack;
        player.backPack.SetInventoryItemPack(itemPack);
    }
    
    public void AttemptToChangePlayerName(string name)
    {
        // Same rule as PlayerPreferencesStorer.OnNameChanged: over 14 characters or any underscore
        // is rejected silently.
        if (name.Contains("_") || name.Length > 14) return;

        ChangePlayerName(name);
    }

    public void ChangePlayerName(string name)
    {
        playerProfile.name = name;
        this.gameObject.name = name;
        
        if (playerName != null)
        {
            playerName.text = playerProfile.name;
        }
    }

    public void ChangePlayerSkin(Skin bodySkin, Skin weaponSkin)
    {
        playerProfile.weaponSkin = weaponSkin;
        playerProfile.bodySkin = bodySkin;

        for (int i = 0; i < bodyParts.Length; i++)
        {
            sp = null;

            // The weapon type is checked first; parts matching neither skin type, or getting no
            // skin part, keep their current look.
            if (bodyParts[i].type == playerProfile.weaponSkin.skinType)
            {
                sp = playerProfile.weaponSkin.GetSkinPart(bodyParts[i].partType, bodyParts[i].type);
            }
            else if (bodyParts[i].type == playerProfile.bodySkin.skinType)
            {
                sp = playerProfile.bodySkin.GetSkinPart(bodyParts[i].partType, bodyParts[i].type);
            }

            if (sp != null)
                bodyParts[i].SetBodySkin(sp);
        }
    }

    public delegate void DOnTitleAttached();
    public event DOnTitleAttached EOnTitleAttached;
    public void ChangeTitle(Title title)
    {
        playerProfile.title = title;

        // The title is stored even when no event fires; the event needs both a player and a title.
        if (player != null && title != null)
        {
            EOnTitleAttached?.Invoke();
        }
    }
}
