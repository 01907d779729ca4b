/*
 * Forwards the first healer drop in the state; it needs at least one entry.
 */
using UnityEngine;
[CreateAssetMenu(menuName = "IOUtils/AI/Logics/Getter/GetHealerBuffer_At0")]
public class AILogic_GetHealerBuffer_At0 : AILogic_DataProducer
{
    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour)
    {
        dataCollector.CheckBehaviour(stateData, outerBehaviour, stateData.healerDrops[0]);
    }
}
