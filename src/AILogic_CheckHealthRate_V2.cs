/*
 * Chooses a branch by the acting player's own health fraction, health divided by maxHealth. The
 * ordered condition list is walked top to bottom and only the first entry whose comparison holds
 * runs its logic; with entries LowerEqual 0.25 then LowerEqual 0.5, a fraction of 0.2 takes the
 * first and 0.4 the second. No match means nothing downstream runs.
 */
using System.Collections.Generic;
using UnityEngine;
[CreateAssetMenu(menuName = "IOUtils/AI/Logics/IfCases/CheckHealthRate_v2")]
public class AILogic_CheckHealthRate_v2 : AILogic
{
    public List<Elif_CompareCondition_float> conditions;
    /// <summary>
    /// Overwritten on every call before the loop reads it.
    /// </summary>
    private float healthRate;
    public override void CheckBehaviour(StateData stateData, AIBehaviour behaviour)
    {
        healthRate = stateData.player.healthSetter.health / stateData.player.healthSetter.maxHealth;
        for (int i = 0; i < conditions.Count; i++)
        {
            if (conditions[i].condition == CompareCondition.Equal)
            {
                if(conditions[i].requiredCount == healthRate)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, behaviour);
                    break;
                }
            }
            else if (conditions[i].condition == CompareCondition.Lower)
            {
                // Reversed operands: requiredCount > healthRate means the fraction is below the
                // threshold.
                if (conditions[i].requiredCount > healthRate)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, behaviour);
                    break;
                }
            }
            else if (conditions[i].condition == CompareCondition.LowerEqual)
            {
                if (conditions[i].requiredCount >= healthRate)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, behaviour);
                    break;
                }
            }
            else if (conditions[i].condition == CompareCondition.Greater)
            {
                // Fraction above the threshold, e.g. 0.9 against 0.75.
                if (conditions[i].requiredCount < healthRate)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, behaviour);
                    break;
                }
            }
            else if (conditions[i].condition == CompareCondition.GreaterEqual)
            {
                if (conditions[i].requiredCount <= healthRate)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, behaviour);
                    break;
                }
            }
        }
    }
}
