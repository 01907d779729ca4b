/*
 * One grid cell showing an item's sprite and count. Clicking raises viewItem with the stored item.
 * Slots start disabled on Awake, and disabling a slot clears its item and turns off the image, the
 * text and the button component.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class InventorySlot : MonoBehaviour
{
    public InventorySlotType slotType;

    public Image countableImage;
    public TextMeshProUGUI countText;
    public Button viewItemButton;

    public GameEvent_CountableUser viewItem;

    [ReadOnly] public CountableUser item;

    void Awake()
    {
        DisableSlot();
    }

    public void SetSlot(CountableUser item)
    {
        countableImage.enabled = true;
        viewItemButton.enabled = true;

        this.item = item;
        countableImage.sprite = item.sprite;

        countText.text = item.count.ToString();
        countText.enabled = true;
    }

    public void DisableSlot()
    {
        countableImage.enabled = false;
        countText.enabled = false;
        item = null;

        viewItemButton.enabled = false;
    }

    public void OnClick()
    {
        viewItem.Raise(item);
    }
}
