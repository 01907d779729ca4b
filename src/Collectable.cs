/*
 * Base asset for collectible items, holding their type, item kind, sprite, description and display
 * colour.
 */
using UnityEngine;
using TMPro;

public class Collectable : ScriptableObject 
{
    public StringVariable collectableType;
    [ReadOnly]
    public string idNo;
    public InventoryItemType itemType;
    public Sprite sprite;
    public string description;
    public ColorVariable displayColor;


}
