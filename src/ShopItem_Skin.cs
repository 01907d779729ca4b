/*
 * Shop item offering a skin, with a collected flag.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/ShopUtils/ShopItems/Skin")]
public class ShopItem_Skin : ShopItem
{
    public Skin skin;
    public bool collected;
}
