/*
 * Keeps a gold count in an IntVariable marked KeepValueOnTest; gold can be added as a plain int or
 * from another IntVariable's value, and it can be spent.
 */
using UnityEngine;

public class Test_GoldKeeper : MonoBehaviour
{
    [KeepValueOnTest]
    public IntVariable myGold;

    public void AddGold(int gold)
    {
        myGold.value += gold;
        Debug.Log("Gold Count: " + myGold.value);
    }

    public void AddGold(IntVariable gold)
    {
        Debug.Log("New Gold : " + gold.value);
        myGold.value += gold.value;
        Debug.Log("Gold Count: " + myGold.value);
    }

    public void SpendGold(int gold)
    {
        myGold.value -= gold;
    }
}
