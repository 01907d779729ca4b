/*
 * Forwards the player returned by stateData.GetLowestHealth, doing nothing when no dataCollector
 * is assigned.
 */
using UnityEngine;
[CreateAssetMenu(menuName = "IOUtils/AI/Logics/Getter/MinHealthEnemy")]
public class AILogic_GetMinHealthEnemy : AILogic_DataProducer
{
    /// <summary>
    /// Overwritten on each call.
    /// </summary>
    private Player player;
    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour)
    {
        player = stateData.GetLowestHealth();
        if(dataCollector != null)
        {
            dataCollector.CheckBehaviour(stateData, outerBehaviour, player);
        }
    }
}
