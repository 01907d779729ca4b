/*
 * Collects countables gained during a match. When the game ends, it raises one inventory event per
 * item, in the order they were gained, and empties the list for the next match.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Oyun içi aldıklarını kaydeden script
/// </summary>
public class InGameCountableHolder : MonoBehaviour
{
    public GameEvent_Countable addCountableToInventory;

    public List<Countable> countables;

    public void OnCountableGained(Countable countable)
    {
        countables.Add(countable);
    }

    public void OnGameEnd()
    {
        for (int i = 0; i < countables.Count; i++)
        {
            addCountableToInventory.Raise(countables[i]);
        }
        countables.Clear();
    }
}
