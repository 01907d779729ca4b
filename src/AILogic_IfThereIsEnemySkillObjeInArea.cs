/*
 * Passes the call on to dataCollector only when stateData.enemySkillObjes holds at least one
 * entry; with an empty list nothing happens.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/IfCases/IfThereIsEnemySkillObjeInArea")]
public class AILogic_IfThereIsEnemySkillObjeInArea : AILogic_DataProducer
{
	public override void CheckBehaviour(StateData stateData, AIBehaviour behaviour)
	{
		if (stateData.enemySkillObjes.Count > 0)
		{
			if (dataCollector != null)
			{
				dataCollector.CheckBehaviour(stateData, behaviour);
			}
		}
	}
}
