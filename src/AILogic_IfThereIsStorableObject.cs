/*
 * Passes the call on to dataCollector when at least one of the six storable drop lists, white
 * through orange, holds an entry; only when every list is empty is nothing forwarded.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/IfCases/IfThereIsStorableObject")]
public class AILogic_IfThereIsStorableObject : AILogic_DataProducer
{
	public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour)
	{
        if(stateData.storableWhiteDrops.Count > 0 || stateData.storableGreenDrops.Count > 0 ||
           stateData.storableBlueDrops.Count > 0 || stateData.storableYellowDrops.Count > 0 ||
           stateData.storablePurpleDrops.Count > 0 || stateData.storableOrangeDrops.Count > 0)
        {
            dataCollector.CheckBehaviour(stateData, outerBehaviour);
        }
    }
}
