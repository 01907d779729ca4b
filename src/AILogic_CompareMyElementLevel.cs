/*
 * Gate that reads the element level from the player's ElementLevelSetter_SingleChase through its
 * chasingElementPoint. It compares that level with compareLevel and forwards to dataCollector, if
 * set, when the comparison holds.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/IfCases/CompareMyElementLevel")]
public class AILogic_CompareMyElementLevel : AILogic_DataProducer
{
    public CompareCondition condition;
    /// <summary>
    /// Compared as an integer, so Equal is an exact level match.
    /// </summary>
    public int compareLevel;
    int level;

    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour)
    {
        // Read fresh on every call and kept in the level field only for the branches below.
        level = stateData.player.GetComponent<ElementLevelSetter_SingleChase>().chasingElementPoint.elementLevel;

        if (condition == CompareCondition.Equal)
        {
            if (compareLevel == level)
            {
                if (dataCollector != null)
                {
                    dataCollector.CheckBehaviour(stateData, outerBehaviour);
                }
            }
        }
        else if (condition == CompareCondition.Lower)
        {
            // The level is on the left here, so each condition reads naturally and Lower means
            // below compareLevel. Example: level 3 with compareLevel 5 passes Lower and
            // LowerEqual; at level 5 only LowerEqual, GreaterEqual and Equal pass.
            if (level < compareLevel)
            {
                if (dataCollector != null)
                {
                    dataCollector.CheckBehaviour(stateData, outerBehaviour);
                }
            }
        }
        else if (condition == CompareCondition.LowerEqual)
        {
            if (level <= compareLevel)
            {
                if (dataCollector != null)
                {
                    dataCollector.CheckBehaviour(stateData, outerBehaviour);
                }
            }
        }
        else if (condition == CompareCondition.GreaterEqual)
        {
            if (level >= compareLevel)
            {
                if (dataCollector != null)
                {
                    dataCollector.CheckBehaviour(stateData, outerBehaviour);
                }
            }
        }
        else if (condition == CompareCondition.Greater)
        {
            if (level > compareLevel)
            {
                if (dataCollector != null)
                {
                    dataCollector.CheckBehaviour(stateData, outerBehaviour);
                }
            }
        }
    }
}
