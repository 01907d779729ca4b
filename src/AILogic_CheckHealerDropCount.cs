/*
 * Gates the downstream logic on the number of healer drops in the state: the single configured
 * comparison against compareCount is tested, and dataCollector runs only when it holds. There is
 * no fallback branch, so a failed test ends this path without a behaviour being chosen.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/IfCases/CheckHealerDropCount")]
public class AILogic_CheckHealerDropCount : AILogic_DataProducer
{
    /// <summary>
    /// Selects one of the five comparisons; any other value runs nothing.
    /// </summary>
    public CompareCondition compareCondition;
    /// <summary>
    /// Threshold for stateData.healerDrops.Count; GreaterEqual with 1 continues whenever at least
    /// one healer drop exists.
    /// </summary>
    public int compareCount;
    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour)
    {
        if (compareCondition == CompareCondition.Equal)
        {
            if (stateData.healerDrops.Count == compareCount)
            {
                dataCollector.CheckBehaviour(stateData, outerBehaviour);
            }
        }
        else if (compareCondition == CompareCondition.Greater)
        {
            if (stateData.healerDrops.Count > compareCount)
            {
                dataCollector.CheckBehaviour(stateData, outerBehaviour);
            }
        }
        else if (compareCondition == CompareCondition.GreaterEqual)
        {
            if (stateData.healerDrops.Count >= compareCount)
            {
                dataCollector.CheckBehaviour(stateData, outerBehaviour);
            }
        }
        else if (compareCondition == CompareCondition.Lower)
        {
            if (stateData.healerDrops.Count < compareCount)
            {
                dataCollector.CheckBehaviour(stateData, outerBehaviour);
            }
        }
        else if (compareCondition == CompareCondition.LowerEqual)
        {
            if (stateData.healerDrops.Count <= compareCount)
            {
                dataCollector.CheckBehaviour(stateData, outerBehaviour);
            }
        }
    }
}
