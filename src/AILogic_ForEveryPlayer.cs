/*
 * Offers each entry of enemiesOnArea in list order to dataCollector and stops as soon as one makes
 * a behaviour available.
 */
using UnityEngine;
[CreateAssetMenu(menuName = "IOUtils/AI/Logics/ForLoop/ForEveryPlayer")]
public class AILogic_ForEveryPlayer : AILogic_DataProducer
{
    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour)
    {
        for (int i = 0; i < stateData.enemiesOnArea.Count; i++)
        {
            // ForEveryEnemyLogic
            dataCollector.CheckBehaviour(stateData, outerBehaviour, stateData.enemiesOnArea[i]);
            // List order sets priority, so running after AILogic_SortEnemyByDistance tries the
            // nearest enemy first.
            if (outerBehaviour.available)
            {
                break;
            }
        }
    }
}
