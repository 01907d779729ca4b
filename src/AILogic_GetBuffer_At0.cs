/*
 * Forwards the first buffer drop in the state; the list must hold at least one drop.
 */
using UnityEngine;
[CreateAssetMenu(menuName = "IOUtils/AI/Logics/Getter/GetBuffer_At0")]
public class AILogic_GetBuffer_At0 : AILogic_DataProducer
{
    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour)
    {
        dataCollector.CheckBehaviour(stateData, outerBehaviour, stateData.bufferDrops[0]);
    }
}
