/*
 * Fills a shop panel from a title item. It instantiates the title's canvas object under
 * titleParent and shows the name in titleColor. It also shows the level and title requirements,
 * cost lines and one feature line per effect, then colors the costs. Buying checks the
 * requirements, spends the costs through the base and raises titleCollected with the title.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class ShopDisplayer_Title : ShopDisplayer
{
    public Transform titleParent;
    public List<TextMeshProUGUI> titleFeatures;
    public GameEvent_Title titleCollected;
    [ReadOnly]
    public ShopItem_Title titleItem;
    /// <summary>
    /// The canvas object made by the last SetDisplayer call; ClearArea destroys it, so filling the
    /// panel again leaves a single copy.
    /// </summary>
    private GameObject titleObject;

    private void ClearArea()
    {
        if (titleObject != null)
        {
            Destroy(titleObject);
        }
        for (var i = 0; i < this.titleFeatures.Count; i++)
        {
            titleFeatures[i].text = string.Empty;
        }
        for (var i = 0; i < this.costTexts.Count; i++)
        {
            costTexts[i].text = string.Empty;
        }
        this.levelRequirement.text = "Level 1";
        this.titleRequirement.text = string.Empty;
    }

    public void SetDisplayer(ShopItem_Title titleItem, GameObject splitterObject, MainLevelSetter levelSetter, InventorySetter inventorySetter)
    {
        this.mainLevelSetter = levelSetter;
        this.inventorySetter = inventorySetter;
        this.titleItem = titleItem;
        this.shopItem = titleItem;
        splitterObje = splitterObject;
        ClearArea();

        // Created only after ClearArea has destroyed the previous one.
        titleObject = Instantiate(titleItem.title.titleCanvasObject, titleParent);
        this.itemName.text = titleItem.title.title.value;
        this.itemName.color = titleItem.title.titleColor.color;
        levelRequirement.text = "Level " + titleItem.requirement.levelRequirement.ToString();
        // Without a title requirement, the label keeps ClearArea's empty text.
        if (titleItem.requirement.titleRequirement != null)
        {
            titleRequirement.text = titleItem.requirement.titleRequirement.title.value;
        }

        for (var i = 0; i < titleItem.costs.Count; i++)
        {
            costTexts[i].text = titleItem.costs[i].count + " " + titleItem.costs[i].collectableType.value;
        }


        // titleFeatures needs at least as many texts as there are effects; any unused ones stay
        // empty.
        for (var i = 0; i < titleItem.title.effects.Count; i++)
        {
            titleFeatures[i].text = titleItem.title.effects[i].description;
            titleFeatures[i].color = titleItem.title.titleColor.color;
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
        titleCollected.Raise(titleItem.title);
    }
}
