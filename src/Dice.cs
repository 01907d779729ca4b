/*
 * Weighted random picks from lists whose rate values are cumulative and ascending. Each Dice
 * method rolls a float between 0 and the last entry's rate, then returns the payload of the first
 * entry whose rate is at least the roll. With rates 0.5, 0.8 and 1.0, a roll of 0.6 picks the
 * second entry, so the entries come up about 50%, 30% and 20% of the time.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Dice
{
    public float rate;
}

[System.Serializable]
public class Dice_Int: Dice
{
    public int count;

    /// <summary>
    /// Scratch values reused by every call; they carry nothing from one call to the next.
    /// </summary>
    private static float maxDiceRate;
    private static float diceRate;

    public static int Dice(List<Dice_Int> drops)
    {
        // The list must not be empty; the last rate is both the roll's upper bound and the total
        // weight.
        maxDiceRate = drops[drops.Count - 1].rate;
        diceRate = Random.Range(0, maxDiceRate);

        for (int i = 0; i < drops.Count; i++)
        {
            if (drops[i].rate >= diceRate)
            {
                return drops[i].count;
            }
        }
        Debug.Log("<color=red>ERROR: Dice_Int.Dice()</color>");
        return -1;
    }
}

[System.Serializable]
public class Dice_Float : Dice
{
    public float count;

    private static float maxDiceRate;
    private static float diceRate;

    public static float Dice(List<Dice_Float> drops)
    {
        maxDiceRate = drops[drops.Count - 1].rate;
        diceRate = Random.Range(0, maxDiceRate);

        for (int i = 0; i < drops.Count; i++)
        {
            if (drops[i].rate >= diceRate)
            {
                return drops[i].count;
            }
        }
        Debug.Log("<color=red>ERROR: Dice_Float.Dice()</color>");
        return -1;
    }
}

[System.Serializable]
public class Dice_ItemDropData:Dice
{
    public ItemDropData itemDropData;

    private static float maxDiceRate;
    private static float diceRate;

    public static ItemDropData Dice(List<Dice_ItemDropData> drops)
    {
        maxDiceRate = drops[drops.Count - 1].rate;
        diceRate = Random.Range(0, maxDiceRate);

        for (int i = 0; i < drops.Count; i++)
        {
            if (drops[i].rate >= diceRate)
            {
                return drops[i].itemDropData;
            }
        }
        Debug.Log("<color=red>ERROR: Dice_ItemDropData.Dice()</color>");
        return null;
    }

}
