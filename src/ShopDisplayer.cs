/*
 * Shared base for one shop entry's panel. A subclass's SetDisplayer stores the inventory, level
 * source, splitter and item, fills the texts and calls SetCostColors. Its BuyItem override calls
 * CheckCanBuyItem before this BuyItem spends the costs. A purchase needs every cost covered,
 * enough level and any required title.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class ShopDisplayer : MonoBehaviour
{
    [ReadOnly]
    public InventorySetter inventorySetter;
    [ReadOnly]
    public MainLevelSetter mainLevelSetter;
    public GameObject displayerObje;
    [ReadOnly]
    public GameObject splitterObje;
    public TextMeshProUGUI itemName;
    public TextMeshProUGUI levelRequirement;
    public TextMeshProUGUI titleRequirement;
    public List<TextMeshProUGUI> costTexts;
    [ReadOnly]
    public ShopItem shopItem;
    public GameEvent_Countable spendCountable;
    public GameEvent onBuyItem;
    public Color green;
    public Color red;

    /// <summary>
    /// Re-colors the costs each time the panel is shown, so they follow inventory changes made in
    /// between; this is skipped until an item is assigned.
    /// </summary>
    private void OnEnable()
    {
        if (shopItem != null)
        {
            SetCostColors();
        }
    }

    public void SetCostColors()
    {
        // costTexts[i] shows costs[i]: green when the inventory covers it, red otherwise.
        // costTexts needs at least as many entries as costs.
        for (var i = 0; i < shopItem.costs.Count; i++)
        {
            if (inventorySetter.CheckCountableRequirement(shopItem.costs[i]))
            {
                costTexts[i].color = green;
            }
            else
            {
                costTexts[i].color = red;
            }
        }
    }

    public bool CheckCanBuyItem()
    {
        //Check buyability
        //Check cost requirements
        if (shopItem.costs != null)
        {
            for (var i = 0; i < shopItem.costs.Count; i++)
            {
                if (!inventorySetter.CheckCountableRequirement(shopItem.costs[i]))
                {
                    return false;
                }
            }
        }
        //Check Level Requirement
        if (mainLevelSetter.currentLevel < shopItem.requirement.levelRequirement)
        {
            return false;
        }

        //Check Title Requirement
        if (shopItem.requirement.titleRequirement != null)
        {
            if (!inventorySetter.inventory.titles.Contains(shopItem.requirement.titleRequirement))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Raises one spend event per cost without checking anything, then hides this panel and the
    /// splitter object it was given.
    /// </summary>
    public virtual void BuyItem()
    {
        for (var i = 0; i < shopItem.costs.Count; i++)
        {
            spendCountable.Raise(shopItem.costs[i]);
        }
        displayerObje.SetActive(false);
        splitterObje.SetActive(false);
    }
}
