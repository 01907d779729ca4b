/*
 * Draws rewardCount distinct rewards from the named dice set by weighted chance, hands the chosen
 * countables and skins to DiceSetter, then raises onOpenDice. Each draw first picks skins or
 * countables in proportion to their total occurChance, then walks the cumulative sums to find the
 * item. A repeated pick is undone with i-- and drawn again, so the set must hold at least
 * rewardCount items for the loop to finish.
 */
using System.Collections.Generic;
using UnityEngine;

public class DiceListCreator : MonoBehaviour
{


    public List<DiceRewardData> data;
    public DiceSetter diceSetter;
    public GameEvent onOpenDice;

    public int rewardCount;

    List<DiceItem_Skin> skins;
    List<DiceItem_Countable> countables;

    float maxSkinRate;
    float maxCountableRate;

    float rand;
    float rateCounter;
    int currentDiceSetIndex;
    /// <summary>
    /// Sums occurChance separately over the current set's skins and countables. SetList uses these
    /// two totals to split the roll range.
    /// </summary>
    public void SetMaxRates()
    {
        maxSkinRate = 0;
        maxCountableRate = 0;

        for (int i = 0; i < data[currentDiceSetIndex].skins.Count; i++)
        {
            maxSkinRate += data[currentDiceSetIndex].skins[i].occurChance;
        }

        for (int i = 0; i < data[currentDiceSetIndex].countables.Count; i++)
        {
            maxCountableRate += data[currentDiceSetIndex].countables[i].occurChance;
        }
    }

    public void SetList(StringVariable diceSetName)
    {
        SetCurrentDiceSetIndex(diceSetName);
        SetMaxRates();

        skins = new List<DiceItem_Skin>();
        countables = new List<DiceItem_Countable>();

        for (int i = 0; i < rewardCount; i++)
        {
            rateCounter = 0;
            // Example: skin chances 1 and 3 and countable chances 2 and 4 give maxSkinRate 4 and a
            // range of 0 to 10. A roll of 5.5 lies past 4, so the countables are walked starting
            // from 4: 4+2=6 exceeds 5.5, and the first countable is chosen.
            rand = Random.Range(0, maxSkinRate + maxCountableRate);

            if (rand < maxSkinRate)
            {
                for (int z = 0; z < data[currentDiceSetIndex].skins.Count; z++)
                {
                    rateCounter += data[currentDiceSetIndex].skins[z].occurChance;

                    if (rand < rateCounter)
                    {
                        if (!skins.Contains(data[currentDiceSetIndex].skins[z]))
                        {
                            skins.Add(data[currentDiceSetIndex].skins[z]);
                        }
                        else
                        {
                            i--;
                        }

                        break;
                    }
                }
            }
            else
            {
                // Starting the counter at maxSkinRate lines up the countable sums with the upper
                // part of the roll range.
                rateCounter += maxSkinRate;
                for (int z = 0; z < data[currentDiceSetIndex].countables.Count; z++)
                {
                    rateCounter += data[currentDiceSetIndex].countables[z].occurChance;

                    // A roll at the upper bound, or past the last sum by float rounding, takes the
                    // last item.
                    if (rand < rateCounter || z == data[currentDiceSetIndex].countables.Count - 1)
                    {
                        if (!countables.Contains(data[currentDiceSetIndex].countables[z]))
                        {
                            countables.Add(data[currentDiceSetIndex].countables[z]);
                        }
                        else
                        {
                            i--;
                        }
                        break;
                    }
                }
            }
        }

        diceSetter.SetDice(countables, skins);
        onOpenDice.Raise();
    }

    /// <summary>
    /// If no set name matches, currentDiceSetIndex keeps its previous value, which is 0 at first.
    /// </summary>
    void SetCurrentDiceSetIndex(StringVariable diceSetName)
    {
        for (int i = 0; i < data.Count; i++)
        {
            if(data[i].diceName == diceSetName)
            {
                currentDiceSetIndex = i;
                break;
            }
        }
    }
}
