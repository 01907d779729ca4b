using System.Collections.Generic;
using UnityEngine;

public abstract class AISetter : ScriptableObject
{
    public PlayerTypes playerTypes;
    public StringVariable botType;
    public List<BotAITypeRate> botAiRates;

    public abstract List<List<AIUser>> GetAIs();

    /// <summary>
    /// botAiRates must be ascending cumulative thresholds; the last is the total. Example: 30, 100
    /// draws 0..100 and gives 31 and 70 chances.
    /// </summary>
    protected AIUser GetRandomAI()
    {
        int i = this.botAiRates[this.botAiRates.Count - 1].rate;
        // The +1 makes the top threshold reachable, since int Random.Range leaves out its max.
        int a = UnityEngine.Random.Range(0, i + 1);
        for (int j = 0; j < this.botAiRates.Count; j++)
        {
            if (j == 0)
            {
                if (a <= this.botAiRates[j].rate)
                {
                    AIUser result = new AIUser(this.botAiRates[j].ai);
                    return result;
                }
            }
            else if (this.botAiRates[j - 1].rate < a && a <= this.botAiRates[j].rate)
            {
                AIUser result = new AIUser(this.botAiRates[j].ai);
                return result;
            }
        }
        Debug.Log("HATA: GetAIByRate()");
        // Reached only when the thresholds aren't ascending, so callers may get null.
        return null;
    }

}
/// <summary>
/// Rate is a cumulative upper bound, not an individual weight.
/// </summary>
[System.Serializable]
public class BotAITypeRate
{
    public AI ai;
    public int rate;
}
