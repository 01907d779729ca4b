/*
 * Offsets an incoming position by the player's world position and forwards the sum, in world axes:
 * player (2,3,0) plus (1,0,0) gives (3,3,0).
 */
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/Calculate/AddLocalVectorToPlayerPos")]
public class AILogic_AddLocalVectorToPlayerPos : AILogic_DataProducer
{
    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour, Vector3 pos)
    {
        dataCollector.CheckBehaviour(stateData, outerBehaviour,stateData.player.transform.position+pos);
    }
}
