/*
 * Base asset for picking bot AIs; subclasses group them in GetAIs and can draw one by weight with
 * GetRandomAI.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class AISetter : ScriptableObject
{
    public PlayerTypes playerTypes;
    public StringVariable botType;
    public List<BotAITypeRate> botAiRates;

    public abstract List<List<AIUser>> GetAIs();

    /// <summary>
    /// Rates are ascending cumulative bounds: with 30, 70, 100 the roll is 0..100, so 45 falls in
    /// (30, 70] and picks the second AI; if no band holds the roll, it logs and returns null.
    /// </summary>
    protected AIUser GetRandomAI()
    {
        int totalRate = botAiRates[botAiRates.Count - 1].rate;
        int roll = UnityEngine.Random.Range(0, totalRate + 1);
        for (int j = 0; j < botAiRates.Count; j++)
        {
            if (j == 0)
            {
                if (roll <= botAiRates[j].rate)
                {
                    return new AIUser(botAiRates[j].ai);
                }
            }
            else if (botAiRates[j - 1].rate < roll && roll <= botAiRates[j].rate)
            {
                return new AIUser(botAiRates[j].ai);
            }
        }
        Debug.Log("HATA: GetAIByRate()");
        return null;
    }

}
[System.Serializable]
public class BotAITypeRate
{
    public AI ai;
    public int rate;
}
