/*
 * Forwards the right vector of the acting player's body as a direction for the next node.
 */
using UnityEngine;
[CreateAssetMenu(menuName = "IOUtils/AI/Logics/Getter/GetPlayerRightVector")]
public class AILogic_GetPlayerRightVector : AILogic_DataProducer
{
    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour)
    {
        dataCollector.CheckBehaviour(stateData, outerBehaviour, stateData.player.body.right);
    }
}
