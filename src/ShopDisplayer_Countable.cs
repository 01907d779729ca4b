/*
 * Fills a shop panel from a countable item. It shows the name and description in the countable's
 * display color, the sprite, an "x" count, the level requirement and one "count type" line per
 * cost, then colors the costs. Buying checks the requirements, spends the costs through the base,
 * and raises countableGained with the item's countable.
 */
using UnityEngine.UI;
using UnityEngine;
using TMPro;

public class ShopDisplayer_Countable : ShopDisplayer
{
    public Image itemSprite;
    public TextMeshProUGUI description;
    public TextMeshProUGUI countText;
    public GameEvent_Countable countableGained;
    [ReadOnly]
    public ShopItem_Countable countableItem;

    public void SetDisplayer(ShopItem_Countable countableItem, GameObject splitterObject, MainLevelSetter levelSetter, InventorySetter inventorySetter)
    {
        this.mainLevelSetter = levelSetter;
        this.inventorySetter = inventorySetter;
        this.shopItem = countableItem;
        this.countableItem = countableItem;
        splitterObje = splitterObject;
        // Clears texts a previous item may have left, such as extra cost lines, before the new
        // item is written.
        ClearArea();
        itemName.text = countableItem.countable.collectableType.value;
        itemName.color = countableItem.countable.displayColor.color;
        itemSprite.sprite = countableItem.countable.sprite;
        description.text = countableItem.countable.description;
        description.color = countableItem.countable.displayColor.color;
        // Example: a count of 5 shows as x5.
        countText.text = "x" + countableItem.countable.count;
        // Shown as the bare number, which replaces ClearArea's text.
        levelRequirement.text = countableItem.requirement.levelRequirement.ToString();

        for (var i = 0; i < countableItem.costs.Count; i++)
        {
            costTexts[i].text = countableItem.costs[i].count + " " + countableItem.costs[i].collectableType.value;
        }
        SetCostColors();
    }

    private void ClearArea()
    {
        description.text = string.Empty;
        for (var i = 0; i < this.costTexts.Count; i++)
        {
            costTexts[i].text = string.Empty;
        }
        this.levelRequirement.text = "Level 1";
        this.titleRequirement.text = string.Empty;
    }

    /// <summary>
    /// The gain is raised only after the costs are spent and the panel is hidden.
    /// </summary>
    public override void BuyItem()
    {
        if (!CheckCanBuyItem())
        {
            return;
        }
        base.BuyItem();
        countableGained.Raise(countableItem.countable);
    }


}
