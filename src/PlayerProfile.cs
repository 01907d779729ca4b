/*
 * Asset holding one player's display data: name, weapon type, title, weapon and body skins, and
 * item pack.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/PlayerProfile")]
public class PlayerProfile : ScriptableObject
{
    public string name;
    public StringVariable weaponType;
    public Title title;
    public Skin weaponSkin, bodySkin;
    public InventoryItemPack inventoryItemPack;

    public PlayerProfile()
    {

    }
    /// <summary>
    /// Sets every field except title, which keeps its default.
    /// </summary>
    public PlayerProfile(string name, StringVariable weaponType, Skin weaponSkin, Skin bodySkin, InventoryItemPack inventoryItems)
    {
        this.name = name;
        this.weaponType = weaponType;
        this.weaponSkin = weaponSkin;
        this.bodySkin = bodySkin;
        this.inventoryItemPack = inventoryItems;
    }
}
