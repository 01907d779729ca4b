/*
 * Selects a branch by comparing the state's gameTime with an ordered list of whole-number
 * thresholds, running the first entry whose comparison holds and then stopping. The class derives
 * from AILogic directly, and the logic it runs comes only from the entries.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/IfCases/CheckGameTime")]
public class AILogic_CheckGameTime : AILogic
{
    /// <summary>
    /// Order matters: with entries Greater 60 then Greater 30, a gameTime of 90 takes the first and
    /// 45 the second.
    /// </summary>
    public List<Elif_CompareCondition> conditions;
    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour)
    {
        for (int i = 0; i < conditions.Count; i++)
        {
            if (conditions[i].condition == CompareCondition.Equal)
            {
                if (conditions[i].requiredCount == stateData.gameTime)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, outerBehaviour);
                    break;
                }
            }
            else if (conditions[i].condition == CompareCondition.Greater)
            {
                if (stateData.gameTime > conditions[i].requiredCount)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, outerBehaviour);
                    break;
                }
            }
            else if (conditions[i].condition == CompareCondition.GreaterEqual)
            {
                if (stateData.gameTime >= conditions[i].requiredCount)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, outerBehaviour);
                    break;
                }
            }
            else if (conditions[i].condition == CompareCondition.Lower)
            {
                // Unlike the health and lifetime checks, gameTime sits on the left here, so each
                // comparison reads as its name.
                if (stateData.gameTime < conditions[i].requiredCount)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, outerBehaviour);
                    break;
                }
            }
            else if (conditions[i].condition == CompareCondition.LowerEqual)
            {
                if (stateData.gameTime <= conditions[i].requiredCount)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, outerBehaviour);
                    break;
                }
            }
        }
    }
}
