/*
 * Pairs a shop data set with the level border and comparison that select it.
 */
using System;

[Serializable]
public class ShopDataForLevel
{
    public ShopData shopData;
    public int levelBorder;
    public CompareCondition compareCondition;
}
