/*
 * Holds the countable last given to SetDisplayer.
 */
using UnityEngine;

public class ItemDisplayer_Countable : MonoBehaviour
{
    public Countable countable;

    public void SetDisplayer(Countable countable)
    {
        this.countable = countable;
    }
}
