/*
 * Forwards one enemy chosen at random; integer Random.Range excludes its maximum, so indices run
 * from 0 to Count-1 and the list must not be empty.
 */
using UnityEngine;
[CreateAssetMenu(menuName = "IOUtils/AI/Logics/Getter/GetRandomEnemy")]
public class AILogic_GetRandomEnemy : AILogic_DataProducer
{
    private int rand;
    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour)
    {
        rand = Random.Range(0, stateData.enemiesOnArea.Count);
        dataCollector.CheckBehaviour(stateData, outerBehaviour, stateData.enemiesOnArea[rand]);
    }
}
