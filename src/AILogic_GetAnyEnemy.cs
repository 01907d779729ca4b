/*
 * Picks one enemy from the area at random and forwards it.
 */
using UnityEngine;
[CreateAssetMenu(menuName = "IOUtils/AI/Logics/Getter/GetAnyEnemy")]
public class AILogic_GetAnyEnemy : AILogic_DataProducer
{
    private int rand;
    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour)
    {
        // Integer Random.Range excludes the maximum, so three enemies give index 0, 1 or 2; the
        // list must not be empty.
        rand = Random.Range(0, stateData.enemiesOnArea.Count);
        dataCollector.CheckBehaviour(stateData, outerBehaviour, stateData.enemiesOnArea[rand]);
    }
}
