/*
 * Reads the player's current level from its PlayerLevelSetter and passes the call on to
 * dataCollector only when that level stands in the configured relation to compareLevel; otherwise
 * nothing happens and the behaviour is left as it was. Each test reads level first, so Lower means
 * level < compareLevel and GreaterEqual means level >= compareLevel.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/IfCases/CompareMyLevel")]
public class AILogic_CompareMyLevel : AILogic_DataProducer
{
    public CompareCondition condition;
    public int compareLevel;

    /// <summary>
    /// Holds the level read on the latest call; it is overwritten at the start of each call.
    /// </summary>
    int level;

    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour)
    {
        level = stateData.player.GetComponent<PlayerLevelSetter>().currentLevel;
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
            // With compareLevel 3, a level of 2 passes Lower and LowerEqual, while a level of 3
            // passes only Equal, LowerEqual and GreaterEqual.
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
