/*
 * Gates the downstream logic on how many buffer drops the state holds: one configured comparison
 * against compareCount is tested, and dataCollector runs only when it holds. Unlike the list-based
 * checks there is a single condition and no alternative branch, so a failed test simply ends this
 * path.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/IfCases/CheckBufferDropCount")]
public class AILogic_CheckBufferDropCount : AILogic_DataProducer
{
    /// <summary>
    /// Chooses which comparison below applies; a value outside the five handled cases runs nothing.
    /// </summary>
    public CompareCondition compareCondition;
    /// <summary>
    /// Threshold for stateData.bufferDrops.Count; with Greater and 0, any drop at all lets the path
    /// continue.
    /// </summary>
    public int compareCount;
    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour)
    {
        if (compareCondition == CompareCondition.Equal)
        {
            if (stateData.bufferDrops.Count == compareCount)
            {
                dataCollector.CheckBehaviour(stateData, outerBehaviour);
            }
        }
        else if (compareCondition == CompareCondition.Greater)
        {
            if (stateData.bufferDrops.Count > compareCount)
            {
                dataCollector.CheckBehaviour(stateData, outerBehaviour);
            }
        }
        else if (compareCondition == CompareCondition.GreaterEqual)
        {
            if (stateData.bufferDrops.Count >= compareCount)
            {
                dataCollector.CheckBehaviour(stateData, outerBehaviour);
            }
        }
        else if (compareCondition == CompareCondition.Lower)
        {
            if (stateData.bufferDrops.Count < compareCount)
            {
                dataCollector.CheckBehaviour(stateData, outerBehaviour);
            }
        }
        else if (compareCondition == CompareCondition.LowerEqual)
        {
            if (stateData.bufferDrops.Count <= compareCount)
            {
                dataCollector.CheckBehaviour(stateData, outerBehaviour);
            }
        }
    }
}
