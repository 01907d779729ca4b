/*
 * Holds the shop list, the loaded id data and the save path.
 */
using UnityEngine;

public class ShopIO : MonoBehaviour
{
    public ShopData currentList;
    [ReadOnly]
    public HashData shopData;
    public string currentShopPath;
}
