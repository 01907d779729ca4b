/*
 * Lets the downstream logic run only when the number of enemies in the area satisfies one
 * configured comparison with enemyCount. Each branch tests the condition kind and the count
 * together, so when the kind matches but the count does not, the remaining branches also fail on
 * their kind and nothing runs.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/IfCases/CheckEnemyCountInArea")]
public class AILogic_CheckEnemyCountInArea : AILogic_DataProducer
{
    public CompareCondition condition;
    /// <summary>
    /// Lower with 3 continues the path for zero, one or two enemies.
    /// </summary>
    public int enemyCount;
    public override void CheckBehaviour(StateData stateData, AIBehaviour behaviour)
    {
        if(condition == CompareCondition.Equal && stateData.enemiesOnArea.Count == enemyCount)
        {
            dataCollector.CheckBehaviour(stateData, behaviour);
        }
        else if (condition == CompareCondition.Greater && stateData.enemiesOnArea.Count > enemyCount)
        {
            dataCollector.CheckBehaviour(stateData, behaviour);
        }
        else if (condition == CompareCondition.GreaterEqual && stateData.enemiesOnArea.Count >= enemyCount)
        {
            dataCollector.CheckBehaviour(stateData, behaviour);
        }
        else if (condition == CompareCondition.Lower && stateData.enemiesOnArea.Count < enemyCount)
        {
            dataCollector.CheckBehaviour(stateData, behaviour);
        }
        else if (condition == CompareCondition.LowerEqual && stateData.enemiesOnArea.Count <= enemyCount)
        {
            dataCollector.CheckBehaviour(stateData, behaviour);
        }
    }
}
