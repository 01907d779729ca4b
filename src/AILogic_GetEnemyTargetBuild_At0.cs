/*
 * Forwards the first entry of the state's enemy target builds; that list must not be empty.
 */
using UnityEngine;
[CreateAssetMenu(menuName = "IOUtils/AI/Logics/Getter/GetEnemyTargetBuild_At0")]
public class AILogic_GetEnemyTargetBuild_At0 : AILogic_DataProducer
{
    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour)
    {
        dataCollector.CheckBehaviour(stateData, outerBehaviour, stateData.enemyTargetBuilds[0]);
    }
}
