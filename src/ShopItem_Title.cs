/*
 * A shop item asset created from the asset menu that carries a Title.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/ShopUtils/ShopItems/Title")]
public class ShopItem_Title : ShopItem
{
    public Title title;
}
