/*
 * Passes the call on to dataCollector only when stateData.piecesOnArea is not empty; otherwise
 * nothing happens.
 */
using UnityEngine;

[CreateAssetMenuAttribute(menuName = "IOUtils/AI/Logics/IfCases/IfThereIsPieceInArea")]
public class AILogic_IfThereIsPieceInArea : AILogic_DataProducer
{
	public override void CheckBehaviour(StateData stateData, AIBehaviour behaviour)
	{
		if (stateData.piecesOnArea.Count > 0)
		{
			if (dataCollector != null)
			{
				dataCollector.CheckBehaviour(stateData, behaviour);
			}
		}
	}
}
