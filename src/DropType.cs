/// <summary>
/// Two drop kinds: an inventory pack, or inventory added when the game ends.
/// </summary>
public enum DropType
{
    InventoryPack,
    AddInventory_AtEndOfGame
}
