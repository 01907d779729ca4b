/*
 * Base shop entry: id, type, buy requirement, costs and an occurrence rate.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopItem : ScriptableObject
{
    [ReadOnly]
    public string idNo;
    public StringVariable type;
    public Requirement requirement;
    public List<Countable> costs;
    public float marketOccureRate;
}
