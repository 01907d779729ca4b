/*
 * Builds a random shop list weighted by each item's marketOccureRate. SetShopData picks a ShopData
 * for the current level and passes it to OnShopDataChanged. That method turns the countable items
 * and then the skins into cumulative thresholds and raises onShopDataReady. CreateNewList relies
 * on those thresholds, so it must run after OnShopDataChanged. It draws shopItemCount picks into
 * currentList, allowing repeated countables but not repeated skins, then raises
 * onNewShopListCreated and calls shopSetter.SetShop.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class ShopListCreator : MonoBehaviour
{
    public List<ShopDataForLevel> levelShopDatas;

    [ReadOnly] public ShopData shopDataOnUse;

    public ShopSetter shopSetter;

    public int shopItemCount;

    public GameEvent onShopDataReady;

    public GameEvent onNewShopListCreated;

    public ShopData currentList;

    public IntVariable mainLevel;

    public List<float> ranges;
    private float totalRange;
    private float rand;

    /// <summary>
    /// Only stores the count, which takes effect on the next CreateNewList.
    /// </summary>
    public void OnShopItemCountChanged(int newCount)
    {
        shopItemCount = newCount;
    }

    public void SetShopData()
    {
        // Entries are tested in list order and the first match wins. For example, at level 5 with
        // entries (Lower 3) and (GreaterEqual 5), the second entry is used. If nothing matches,
        // the shop data in use stays unchanged.
        for (int i = 0; i < levelShopDatas.Count; i++)
        {
            if (levelShopDatas[i].compareCondition == CompareCondition.Equal &&
                mainLevel.value == levelShopDatas[i].levelBorder)
            {
                OnShopDataChanged(levelShopDatas[i].shopData);
                return;
            }
            else if (levelShopDatas[i].compareCondition == CompareCondition.Greater &&
                     mainLevel.value > levelShopDatas[i].levelBorder)
            {
                OnShopDataChanged(levelShopDatas[i].shopData);
                return;
            }
            else if (levelShopDatas[i].compareCondition == CompareCondition.GreaterEqual &&
                     mainLevel.value >= levelShopDatas[i].levelBorder)
            {
                OnShopDataChanged(levelShopDatas[i].shopData);
                return;
            }
            else if (levelShopDatas[i].compareCondition == CompareCondition.Lower &&
                     mainLevel.value < levelShopDatas[i].levelBorder)
            {
                OnShopDataChanged(levelShopDatas[i].shopData);
                return;
            }
            else if (levelShopDatas[i].compareCondition == CompareCondition.LowerEqual &&
                     mainLevel.value <= levelShopDatas[i].levelBorder)
            {
                OnShopDataChanged(levelShopDatas[i].shopData);
                return;
            }
        }
    }

    public void OnShopDataChanged(ShopData newShopData)
    {
        // A fresh list stops thresholds from earlier data from mixing in. For example, countable
        // rates 2 and 3 plus one skin rate of 5 give ranges 2, 5, 10.
        ranges = new List<float>();

        shopDataOnUse = newShopData;
        for (int i = 0; i < shopDataOnUse.countableData.Count; i++)
        {
            if (i == 0)
            {
                ranges.Add(shopDataOnUse.countableData[0].marketOccureRate);
            }
            else
            {
                ranges.Add(ranges[i - 1] + shopDataOnUse.countableData[i].marketOccureRate);
            }
        }

        for (int i = 0; i < shopDataOnUse.skinData.Count; i++)
        {
            // Skin ranges carry on from the last range, or from zero when there is none yet.
            ranges.Add((ranges.Count == 0 ? 0f : ranges[ranges.Count - 1]) + shopDataOnUse.skinData[i].marketOccureRate);
        }

        // Needs at least one item in the two lists combined. With none, this index is -1 and
        // throws.
        totalRange = ranges[ranges.Count - 1];

        onShopDataReady.Raise();
    }

    public void CreateNewList()
    {
        // Replaces the previous contents instead of appending to them.
        currentList.countableData = new List<ShopItem_Countable>();
        currentList.skinData = new List<ShopItem_Skin>();

        for (int i = 0; i < shopItemCount; i++)
        {
            // The float overload of Random.Range can return the upper bound, which would match no
            // range and add nothing, so a draw at the bound wraps to zero.
            rand = Random.Range(0, totalRange) % totalRange;

            // The first threshold above the draw chooses the item. With ranges 2, 5, 10, a draw of
            // 4.2 picks countable 1, and a draw of 7 picks skin 0. An item with rate 0 shares its
            // threshold with the item before it, so the strict comparison never selects it.
            for (int j = 0; j < ranges.Count; j++)
            {
                if (rand < ranges[j])
                {
                    // Indexes below the countable count are countables. Higher indexes are skins,
                    // shifted down by that count.
                    if (j < shopDataOnUse.countableData.Count)
                    {
                        currentList.countableData.Add(shopDataOnUse.countableData[j]);
                    }
                    else
                    {
                        if (!currentList.skinData.Contains(shopDataOnUse.skinData[j - shopDataOnUse.countableData.Count]))
                        {
                            currentList.skinData.Add(shopDataOnUse.skinData[j - shopDataOnUse.countableData.Count]);
                        }
                        else
                        {
                            // A skin already in the list does not fill a slot. Decrementing i
                            // repeats this slot with a new draw, so the list still ends with
                            // shopItemCount entries.
                            i--;
                        }
                    }

                    break;
                }
            }
        }

        // Raised only after the list is complete, so listeners see the finished list.
        onNewShopListCreated.Raise();
        shopSetter.SetShop();
    }
}
