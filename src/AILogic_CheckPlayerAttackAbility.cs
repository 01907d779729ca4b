/*
 * Gate in an AI logic chain: reads the attack prohibitor count from the player's
 * AttackAbilitySetter and forwards to dataCollector, if set, when the count matches the state
 * chosen by condition.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/IfCases/ChecPlayerAttackAbility")]
public class AILogic_CheckPlayerAttackAbility : AILogic_DataProducer
{
    public bool condition;

    public override void CheckBehaviour(StateData stateData, AIBehaviour behaviour)
    {
        // True needs a count of exactly zero and false needs one above zero, so a negative count
        // passes neither branch.
        if (condition && stateData.player.GetComponent<AttackAbilitySetter>().attackProhibitorCount == 0)
        {
            if (dataCollector != null)
            {
                dataCollector.CheckBehaviour(stateData, behaviour);
            }
        }
        else if (!condition && stateData.player.GetComponent<AttackAbilitySetter>().attackProhibitorCount > 0)
        {
            if (dataCollector != null)
            {
                dataCollector.CheckBehaviour(stateData, behaviour);
            }
        }
    }
}
