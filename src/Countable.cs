/*
 * Collectable with a quantity, stacking and inventory flags, an event raised on consumption, a
 * cooldown and a list of effects.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(menuName ="IOUtils/Data/Countable")]
public class Countable : Collectable
{
    public int count;
    public bool stackable;
    public bool showInInventory;

    [Header("Consumable")]
    public GameEvent onConsumeEvent;

    [Header("Buffer")]
    public float cooldown;

    public List<Effect> effects;
}
