using UnityEngine;

/// <summary>
/// Shared state for the inventory loader and saver: the inventory asset, the three file paths, and
/// the data objects last read or written.
/// </summary>
public class InventoryIO : MonoBehaviour
{
    public Inventory playerInventory;

    public string inventorySkinsPath;   
    public string inventoryCountablesPath;    
    public string inventoryTitlesPath;

    [ReadOnly]
    public HashData skinData;
    [ReadOnly]
    public TypeAndCountData countableData;
    [ReadOnly]
    public HashData_String titleData;

}
