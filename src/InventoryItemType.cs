/// <summary>
/// Item kinds; Content makes gold, essence and experience Countable, potion and shield Buffer.
/// </summary>
public enum InventoryItemType
{
    Countable,
    Consumable,
    Buffer,
    InstantBuffer,
    InstantEventFirer
}
