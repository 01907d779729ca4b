/*
 * Passes the call on to dataCollector only when stateData.enemyTargetBuilds holds at least one
 * entry.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/IfCases/IfThereIsEnemyTargetBuild")]
public class AILogic_IfThereIsTargetBuild : AILogic_DataProducer
{
	public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour)
	{
		if (stateData.enemyTargetBuilds.Count > 0)
		{
			dataCollector.CheckBehaviour(stateData, outerBehaviour);
		}
	}
}
