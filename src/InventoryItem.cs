/*
 * A serializable item description with several behaviour flags, and a ScriptableObject asset that
 * holds a list of such items.
 */
using System.Collections.Generic;

using UnityEngine;

[System.Serializable]
public class InventoryItem
{
    public string itemName = "New Item";
    public Texture2D itemIcon;
    public Rigidbody itemObject;
    public bool isUnique;
    public bool isIndestructible;
    public bool isQuestItem;
    public bool isStackable;
    public bool destroyOnUse;
    public float encumbranceValue;
}
public class InventoryItemList : ScriptableObject
{
    public List<InventoryItem> itemList;
}
