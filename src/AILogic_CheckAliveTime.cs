/*
 * Picks one branch from an ordered list by comparing the player's lifeTime with each entry's
 * whole-number threshold, then hands control to that entry's logic. Entries are tested top to
 * bottom and the first that holds wins, so list order sets priority and later entries are not
 * evaluated. When no entry holds, nothing downstream runs.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/IfCases/CheckAliveTime")]
public class AILogic_CheckAliveTime : AILogic_DataProducer
{
    /// <summary>
    /// Each entry pairs a CompareCondition and an int requiredCount with the logic to run; the int
    /// is compared against the float lifetime.
    /// </summary>
    public List<Elif_CompareCondition> conditions;
    /// <summary>
    /// Overwritten on every call and read only inside the loop below.
    /// </summary>
    private float aliveTime;
    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour)
    {
        aliveTime = stateData.player.lifeTime;
        for (int i = 0; i < conditions.Count; i++)
        {
            if (conditions[i].condition == CompareCondition.Equal)
            {
                // Exact match, so a lifeTime of 10.5 never equals a requiredCount of 10.
                if (conditions[i].requiredCount == aliveTime)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, outerBehaviour);
                    break;
                }
            }
            else if (conditions[i].condition == CompareCondition.Lower)
            {
                // Operands read reversed: requiredCount > aliveTime means the lifetime is below
                // the threshold, so 4.2 against 5 matches Lower.
                if (conditions[i].requiredCount > aliveTime)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, outerBehaviour);
                    break;
                }
            }
            else if (conditions[i].condition == CompareCondition.LowerEqual)
            {
                if (conditions[i].requiredCount >= aliveTime)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, outerBehaviour);
                    break;
                }
            }
            else if (conditions[i].condition == CompareCondition.Greater)
            {
                // Lifetime above the threshold: 12.5 against 10 matches Greater, while exactly 10
                // needs GreaterEqual.
                if (conditions[i].requiredCount < aliveTime)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, outerBehaviour);
                    break;
                }
            }
            else if (conditions[i].condition == CompareCondition.GreaterEqual)
            {
                if (conditions[i].requiredCount <= aliveTime)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, outerBehaviour);
                    break;
                }
            }
        }
    }
}
