/*
 * Replaces stateData.piecesOnArea with a list ordered nearest-first to the player, then forwards;
 * later readers of that list see the new order.
 */
using System.Linq;
using UnityEngine;

public class AILogic_SortPieceListByDistance : AILogic_DataProducer
{
    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour)
    {
        stateData.piecesOnArea = stateData.piecesOnArea.OrderBy(i => Vector3.Distance(i.transform.position, stateData.player.transform.position)).ToList();
        dataCollector.CheckBehaviour(stateData, outerBehaviour);
    }
}
