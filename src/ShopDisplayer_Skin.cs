/*
 * Fills a shop panel from a skin item. It shows an optional bird's-eye sprite, the name in the
 * skin's display color, the level and title requirements, cost lines and one feature text per skin
 * effect, then colors the costs. Buying checks the requirements, spends the costs through the base
 * and raises skinCollected with the skin.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ShopDisplayer_Skin : ShopDisplayer
{
    public Image skinBirdviewImage;
    public List<TextMeshProUGUI> skinFeatures;
    public GameEvent_Skin skinCollected;

    [ReadOnly]
    public ShopItem_Skin skinItem;

    /// <summary>
    /// Resets every feature and cost text and both requirement labels, so no lines from an earlier
    /// item remain.
    /// </summary>
    private void ClearArea()
    {
        for (var i = 0; i < this.skinFeatures.Count; i++)
        {
            skinFeatures[i].text = string.Empty;
        }
        for (var i = 0; i < this.costTexts.Count; i++)
        {
            costTexts[i].text = string.Empty;
        }
        this.levelRequirement.text = "Level 1";
        this.titleRequirement.text = string.Empty;
    }

    public void SetDisplayer(ShopItem_Skin skinItem, GameObject splitterObject, MainLevelSetter levelSetter, InventorySetter inventorySetter)
    {
        this.mainLevelSetter = levelSetter;
        this.inventorySetter = inventorySetter;
        this.skinItem = skinItem;
        this.shopItem = skinItem;
        splitterObje = splitterObject;
        ClearArea();

        // The sprite is replaced only when both the item's sprite and the target image exist;
        // otherwise the previous sprite stays.
        if (skinItem.skin.skinBirdviewImage != null && skinBirdviewImage != null)
        {
            skinBirdviewImage.sprite = skinItem.skin.skinBirdviewImage;
        }
        itemName.text = skinItem.skin.skinName;
        this.itemName.color = skinItem.skin.displayColor.color;

        // Example: a requirement of 5 shows as Level 5.
        levelRequirement.text = "Level " + skinItem.requirement.levelRequirement.ToString();
        // Without a title requirement, the label stays empty from ClearArea.
        if (skinItem.requirement.titleRequirement != null)
        {
            titleRequirement.text = skinItem.requirement.titleRequirement.title.value;
        }
        for (var i = 0; i < skinItem.costs.Count; i++)
        {
            costTexts[i].text = skinItem.costs[i].count + " " + skinItem.costs[i].collectableType.value;
        }

        // skinFeatures must hold at least as many texts as skinEffects; any unused ones stay
        // empty.
        for (var i = 0; i < skinItem.skin.skinEffects.Count; i++)
        {
            skinFeatures[i].text = skinItem.skin.skinEffects[i].description;
            skinFeatures[i].color = skinItem.skin.displayColor.color;
        }
        SetCostColors();
    }

    public override void BuyItem()
    {
        if (!CheckCanBuyItem())
        {
            return;
        }
        base.BuyItem();
        skinCollected.Raise(skinItem.skin);
    }
}
