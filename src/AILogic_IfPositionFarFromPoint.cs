/*
 * Measures the player's distance to a point and runs the first entry of conditions whose
 * comparison holds, then stops; later entries are not checked, and if none holds nothing is
 * forwarded. In Default mode point is an offset from the player's parent position, in World mode a
 * world position.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/IfCases/IfPositionFarFromPoint")]
public class AILogic_IfPositionFarFromPoint : AILogic
{
    public Vector3 point;
    public PositionType positionType;
    public List<Elif_CompareCondition_float> conditions;

    float distance;

    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour)
    {
        if (positionType == PositionType.Default)
        {
            // With the parent at (10,0,0), point (2,0,0) and the player at (9,0,0), the distance
            // is 3.
            distance = Vector3.Distance(stateData.player.transform.position, stateData.player.transform.parent.position + point);
        }
        else if (positionType == PositionType.World)
        {
            distance = Vector3.Distance(stateData.player.transform.position, point);
        }

        // Each test reads distance against requiredCount, so Lower means distance < requiredCount.
        // With entries Lower 2 then Greater 5, a distance of 1 runs the first, 7 runs the second
        // and 3 runs neither.
        for (int i = 0; i < conditions.Count; i++)
        {
            // Equal matches only when the float distance is exactly requiredCount.
            if (conditions[i].condition == CompareCondition.Equal)
            {
                if (conditions[i].requiredCount == distance)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, outerBehaviour);
                    return;
                }
            }
            else if (conditions[i].condition == CompareCondition.Lower)
            {
                if (conditions[i].requiredCount > distance)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, outerBehaviour);
                    return;
                }
            }
            else if (conditions[i].condition == CompareCondition.LowerEqual)
            {
                if (conditions[i].requiredCount >= distance)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, outerBehaviour);
                    return;
                }
            }
            else if (conditions[i].condition == CompareCondition.Greater)
            {
                if (conditions[i].requiredCount < distance)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, outerBehaviour);
                    return;
                }
            }
            else if (conditions[i].condition == CompareCondition.GreaterEqual)
            {
                if (conditions[i].requiredCount <= distance)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, outerBehaviour);
                    return;
                }
            }
        }

    }
}
