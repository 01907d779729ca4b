/// <summary>
/// Declares no members, so only its unnamed zero value can exist.
/// </summary>
public enum InventorySlotType
{
}
