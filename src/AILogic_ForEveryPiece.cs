/*
 * Offers each piece in the area to dataCollector, stopping at the first one that makes a behaviour
 * available; if none does, offers the pieces again in the same order to elseCaseDataCollector.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/ForLoop/ForEveryPiece")]
public class AILogic_ForEveryPiece : AILogic_DataProducer
{
    public AILogic elseCaseDataCollector;
    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour)
    {
        for (int i = 0; i < stateData.piecesOnArea.Count; i++)
        {
            dataCollector.CheckBehaviour(stateData, outerBehaviour, stateData.piecesOnArea[i]);
            // Checked after each call, so the piece that set the flag is the last one tried.
            if (outerBehaviour.available)
            {
                return;
            }
        }
        // The fallback pass runs only when the first pass found nothing.
        for (int i = 0; i < stateData.piecesOnArea.Count; i++)
        {
            elseCaseDataCollector.CheckBehaviour(stateData, outerBehaviour, stateData.piecesOnArea[i]);
            if (outerBehaviour.available)
            {
                break;
            }
        }
    }
}
