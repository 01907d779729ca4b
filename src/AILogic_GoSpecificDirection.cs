/*
 * Forwards the configured specificDirection to dataCollector unchanged on every call, without
 * normalizing it or looking at the state.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/SpecificMoves/GoSpecificDirection")]
public class AILogic_GoSpecificDirection : AILogic_DataProducer
{
    public Vector3 specificDirection;
    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour)
    {
        dataCollector.CheckBehaviour(stateData, outerBehaviour, specificDirection);
    }
}
