/*
 * One backpack slot. SetSlot shows a DropDataUser's sprite, a count for stackable items and a
 * remove button for removable ones, and greys out the use button while the item is on cooldown;
 * ClearSlot hides all of it. Button handlers raise EOnUseItem or EOnDropItem with the stored
 * DropData, which BackPackUI forwards to the BackPack, and EOnActivateButtons lets BackPackUI
 * close the remove buttons on other slots.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SlotDisplayer:MonoBehaviour
{
    public Image dropImage;
    public TextMeshProUGUI dropCount;
    public Button dropButton;
    public Button removeItemButton;

    [ReadOnly] public DropData drop;
    public bool filled;

    public event DOnDropItem EOnDropItem;
    public event DOnUseItem EOnUseItem;
    public event DOnActivateButtons EOnActivateButtons;

    public delegate void DOnActivateButtons(SlotDisplayer displayer);
    public delegate void DOnDropItem(DropData dropData);
    public delegate void DOnUseItem(DropData dropData);

    private void Awake()
    {
        // Every slot starts empty until BackPackUI fills it.
        ClearSlot();
    }

    public void SetSlot(DropDataUser drop)
    {
        // Keeps the same DropData object the backpack holds, because BackPack finds items by
        // reference.
        this.drop = drop.dropData;
        filled = true;

        dropImage.enabled = true;
        dropImage.sprite = drop.dropData.dropItem.sprite;

        // The count and remove button are only enabled here; ClearSlot is what disables them.
        if (drop.dropData.dropItem.stackable)
        {
            dropCount.enabled = true;
            dropCount.text = drop.dropData.dropItem.count.ToString();
        }

        if(drop.dropData.removable)
        {
            removeItemButton.enabled = true;
        }

        // While on cooldown the use button is off and the sprite is tinted grey until Update
        // clears the cooldown and the slot is redrawn.
        if (!drop.onCooldown)
        {
            dropButton.enabled = true;
            dropImage.color = Color.white;
        }
        else
        {
            dropButton.enabled = false;
            dropImage.color = Color.gray;
        }

    }


    public void ClearSlot()
    {
        filled = false;

        dropImage.sprite = null;
        dropImage.enabled = false;
        dropCount.enabled = false;
        removeItemButton.enabled = false;
        dropButton.enabled = false;
    }

    public void OnClickButton()
    {
        // Only Consumable and Buffer items react to a click; other types ignore it.
        if (drop.dropItem.itemType == InventoryItemType.Consumable || drop.dropItem.itemType == InventoryItemType.Buffer)
            EOnUseItem.Invoke(drop);
    }

    public void OnActivateButtons(bool activateButtons)
    {
        // Announcing only on activation lets BackPackUI close the other slots by calling this with
        // false, which does not announce again.
        if (activateButtons)
            EOnActivateButtons.Invoke(this);

        // Toggles the button's GameObject, which is separate from the Button.enabled flag that
        // SetSlot and ClearSlot set.
        removeItemButton.gameObject.SetActive(activateButtons);
    }

    public void ConsumeItem()
    {
        EOnUseItem.Invoke(drop);
    }

    public void DropItem()
    {
        EOnDropItem.Invoke(drop);
    }

}
