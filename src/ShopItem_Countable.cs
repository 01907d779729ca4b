/*
 * Shop item whose countable is raised as gained on purchase.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/ShopUtils/ShopItems/Countable")]
public class ShopItem_Countable : ShopItem
{
    public Countable countable;
}
