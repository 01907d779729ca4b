/*
 * Replaces stateData.enemiesOnArea with a copy sorted nearest first, so later nodes reading that
 * list see the new order, then continues if a dataCollector is assigned.
 */
using System.Linq;
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/Getter/SortEnemiesByDistance")]
public class AILogic_SortEnemyByDistance : AILogic_DataProducer
{
    public override void CheckBehaviour(StateData stateData, AIBehaviour behaviour)
    {
        stateData.enemiesOnArea = stateData.enemiesOnArea.OrderBy(i => Vector3.Distance(i.transform.position, stateData.player.transform.position)).ToList();
        if (dataCollector != null)
        {
            dataCollector.CheckBehaviour(stateData, behaviour);
        }
    }
}
