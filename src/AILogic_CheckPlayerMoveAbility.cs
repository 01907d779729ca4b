using UnityEngine;

/// <summary>
/// Gate in an AI logic chain: reads the move prohibitor count from the player's MoveAbilitySetter
/// and forwards to dataCollector, if set, when the count matches the state chosen by condition.
/// </summary>
[CreateAssetMenu(menuName = "IOUtils/AI/Logics/IfCases/CheckPlayerMoveAbility")]
public class AILogic_CheckPlayerMoveAbility : AILogic_DataProducer
{
    public bool condition;

    public override void CheckBehaviour(StateData stateData, AIBehaviour behaviour)
    {
        // True needs a count of exactly zero and false needs one above zero, so a negative count
        // passes neither branch.
        if (condition && stateData.player.GetComponent<MoveAbilitySetter>().moveProhibitorCount == 0)
        {
            if (dataCollector != null)
            {
                dataCollector.CheckBehaviour(stateData, behaviour);
            }
        }
        else if (!condition && stateData.player.GetComponent<MoveAbilitySetter>().moveProhibitorCount > 0)
        {
            if (dataCollector != null)
            {
                dataCollector.CheckBehaviour(stateData, behaviour);
            }
        }
    }
}
