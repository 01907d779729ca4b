/*
 * Measures how far the player's y coordinate is from a wanted height, as an absolute difference,
 * and runs the first entry of conditions whose comparison holds, then stops; if none holds nothing
 * is forwarded. In Default mode wantedY is an offset from the parent's y, in World mode an
 * absolute y.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/IfCases/IfPositionY_FarFromWantedY")]
public class AILogic_IfYAxisFarFromWantedY : AILogic_DataProducer
{
    public float wantedY;
    public PositionType positionType;
    public List<Elif_CompareCondition_float> conditions;

    float distance;

    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour)
    {
        if (positionType == PositionType.Default)
        {
            // With a parent y of 1, wantedY 0.5 and a player y of 3, distance is |3 - 1.5| = 1.5;
            // a player the same amount below the wanted height gives the same positive value.
            distance = Mathf.Abs(stateData.player.transform.position.y - (stateData.player.transform.parent.position.y + wantedY));
        }
        else if (positionType == PositionType.World)
        {
            distance = Mathf.Abs(stateData.player.transform.position.y - wantedY);
        }

        // Tests read distance against requiredCount: Lower means distance < requiredCount and
        // GreaterEqual means distance >= requiredCount. So with entries LowerEqual 1 then Greater
        // 1, exactly one of them matches for any distance.
        for (int i = 0; i < conditions.Count; i++)
        {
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
