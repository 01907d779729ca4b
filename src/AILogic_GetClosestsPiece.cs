/*
 * Forwards whatever piece stateData.GetClosestsPiece returns to dataCollector, with no check of
 * its own.
 */
using UnityEngine;
[CreateAssetMenu(menuName = "IOUtils/AI/Logics/Getter/GetClosestsPiece")]
public class AILogic_GetClosestsPiece : AILogic_DataProducer
{
    public override void CheckBehaviour(StateData stateData, AIBehaviour behaviour)
    {
        dataCollector.CheckBehaviour(stateData, behaviour, stateData.GetClosestsPiece());
    }
}
