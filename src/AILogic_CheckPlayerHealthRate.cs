/*
 * Evaluates a list of threshold entries against the player's current health as a fraction of max
 * health. For each entry whose comparison holds, it calls that entry's dataCollector with the same
 * player. Every matching entry fires, in list order, because the loop never stops early.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/IfCases/CheckAnyPlayerHealthRate")]
public class AILogic_CheckPlayerHealthRate : AILogic
{
    /// <summary>
    /// Each requiredCount is compared to the raw fraction, so 0.5 means half health, not 50.
    /// </summary>
    public List<Elif_CompareCondition_float> conditions;
    float healthRate;
    public override void CheckBehaviour(StateData stateData, AIBehaviour behaviour, Player player)
    {
        // Example: health 30 and maxHealth 120 give 0.25; a Lower entry with 0.5 fires because 0.5
        // > 0.25, and a Greater entry with 0.5 does not.
        healthRate = player.healthSetter.health / player.healthSetter.maxHealth;

        for (int i = 0; i < conditions.Count; i++)
        {
            // The threshold sits on the left, so Lower means the rate is below requiredCount; each
            // entry's dataCollector is called without a null check and must be assigned.
            if (conditions[i].condition == CompareCondition.Equal)
            {
                if (conditions[i].requiredCount == healthRate)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, behaviour, player);
                }
            }
            else if (conditions[i].condition == CompareCondition.Lower)
            {
                if (conditions[i].requiredCount > healthRate)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, behaviour, player);
                }
            }
            else if (conditions[i].condition == CompareCondition.LowerEqual)
            {
                if (conditions[i].requiredCount >= healthRate)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, behaviour, player);
                }
            }
            else if (conditions[i].condition == CompareCondition.Greater)
            {
                if (conditions[i].requiredCount < healthRate)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, behaviour, player);
                }
            }
            else if (conditions[i].condition == CompareCondition.GreaterEqual)
            {
                if (conditions[i].requiredCount <= healthRate)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, behaviour, player);
                }
            }
        }
    }
}
