/*
 * Detail panel for one inventory item. SetDropData stores the item and fills in its name, name
 * color, sprite and description; subclasses add buttons that act on the stored item.
 * DisplayerActivity shows or hides the whole panel.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class InventoryItemDisplayer : MonoBehaviour
{
    public TextMeshProUGUI itemName;
    public TextMeshProUGUI itemDescription;
    public Image itemImage;
    public InventorySetter inventorySetter;
    public BackPackInterface backPackInterface;
    [ReadOnly] public CountableUser countable;

    public virtual void SetDropData(CountableUser newCountable)
    {
        countable = newCountable;
        itemName.text = countable.collectableType.value;
        itemName.color = countable.displayColor.color;
        itemImage.sprite = countable.sprite;
        itemDescription.text = countable.description;
    }

    public void DisplayerActivity(bool activity)
    {
        gameObject.SetActive(activity);
    }
}
