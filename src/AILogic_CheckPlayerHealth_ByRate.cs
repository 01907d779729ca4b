/*
 * Single-condition gate that compares the player's health fraction against a percentage threshold.
 * When the comparison holds it forwards to dataCollector, if one is set.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/IfCases/CompareMyHealth_Rate")]
public class AILogic_CheckPlayerHealth_ByRate : AILogic_DataProducer
{
    public CompareCondition condition;
    /// <summary>
    /// Given in percent and divided by 100 before comparing, so 25 means a quarter of max health.
    /// </summary>
    public float compareAmount;
    float healthRate;
    float compareRate;
    public override void CheckBehaviour(StateData stateData, AIBehaviour behaviour)
    {
        healthRate = stateData.player.healthSetter.health / stateData.player.healthSetter.maxHealth;
        // Example: compareAmount 40 gives 0.4; with health 30 of 100 the rate is 0.3, so Lower
        // passes (0.4 > 0.3) and GreaterEqual fails.
        compareRate = compareAmount / 100;

        // compareRate is on the left, so each branch reads as healthRate against the threshold;
        // Equal is exact float equality, for instance full health against a compareAmount of 100.
        if (condition == CompareCondition.Equal)
        {
            if (compareRate == healthRate)
            {
                if (dataCollector != null)
                {
                    dataCollector.CheckBehaviour(stateData, behaviour);
                }
            }
        }
        else if (condition == CompareCondition.Lower)
        {
            if (compareRate > healthRate)
            {
                if (dataCollector != null)
                {
                    dataCollector.CheckBehaviour(stateData, behaviour);
                }
            }
        }
        else if (condition == CompareCondition.LowerEqual)
        {
            if (compareRate >= healthRate)
            {
                if (dataCollector != null)
                {
                    dataCollector.CheckBehaviour(stateData, behaviour);
                }
            }
        }
        else if (condition == CompareCondition.Greater)
        {
            if (compareRate < healthRate)
            {
                if (dataCollector != null)
                {
                    dataCollector.CheckBehaviour(stateData, behaviour);
                }
            }
        }
        else if (condition == CompareCondition.GreaterEqual)
        {
            if (compareRate <= healthRate)
            {
                if (dataCollector != null)
                {
                    dataCollector.CheckBehaviour(stateData, behaviour);
                }
            }
        }
    }
}
