/*
 * Asset holding the shop's skin, countable and title items; the constructor starts each list
 * empty, so a fresh asset has no null lists.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/ShopUtils/ShopData")]
public class ShopData : ScriptableObject
{
    public List<ShopItem_Skin> skinData;
    public List<ShopItem_Countable> countableData;
    public List<ShopItem_Title> titleData;

    public ShopData()
    {
        skinData = new List<ShopItem_Skin>();
        countableData = new List<ShopItem_Countable>();
        titleData = new List<ShopItem_Title>();
    }
}
