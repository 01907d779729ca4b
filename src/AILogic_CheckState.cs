/*
 * Gate that reads the AI state from the player's controller and forwards to dataCollector only
 * when that state equals requiredState. The branch chain amounts to an equality test limited to
 * the eleven AIState members listed. Any member outside that list never forwards, even when both
 * sides hold it.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/IfCases/CheckCurrentState")]
public class AILogic_CheckState : AILogic_DataProducer
{
    /// <summary>
    /// Set in the asset; None is one of the matched states, so a None requirement passes whenever
    /// the controller also reports None.
    /// </summary>
    public AIState requiredState;
    AIState currentState;

    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour)
    {
        // Read fresh on every call and kept in a field only for the branches below.
        currentState = stateData.player.controller.GetCurrentState();

        // dataCollector must be assigned, because every branch here calls it without a null check.
        if (requiredState == AIState.Attacking && currentState == AIState.Attacking)
        {
            dataCollector.CheckBehaviour(stateData, outerBehaviour);
        }
        else if (requiredState == AIState.AttackingAndChasingTheEnemy && currentState == AIState.AttackingAndChasingTheEnemy)
        {
            dataCollector.CheckBehaviour(stateData, outerBehaviour);
        }
        else if (requiredState == AIState.ChasingTheEnemy && currentState == AIState.ChasingTheEnemy)
        {
            dataCollector.CheckBehaviour(stateData, outerBehaviour);
        }
        else if (requiredState == AIState.Defensing && currentState == AIState.Defensing)
        {
            dataCollector.CheckBehaviour(stateData, outerBehaviour);
        }
        else if (requiredState == AIState.FarmingPiece && currentState == AIState.FarmingPiece)
        {
            dataCollector.CheckBehaviour(stateData, outerBehaviour);
        }
        else if (requiredState == AIState.GettingAwayFromCorner && currentState == AIState.GettingAwayFromCorner)
        {
            dataCollector.CheckBehaviour(stateData, outerBehaviour);
        }
        else if (requiredState == AIState.GoingDrop && currentState == AIState.GoingDrop)
        {
            dataCollector.CheckBehaviour(stateData, outerBehaviour);
        }
        else if (requiredState == AIState.Idle && currentState == AIState.Idle)
        {
            dataCollector.CheckBehaviour(stateData, outerBehaviour);
        }
        else if (requiredState == AIState.None && currentState == AIState.None)
        {
            dataCollector.CheckBehaviour(stateData, outerBehaviour);
        }
        else if (requiredState == AIState.RunningAway && currentState == AIState.RunningAway)
        {
            dataCollector.CheckBehaviour(stateData, outerBehaviour);
        }
        else if (requiredState == AIState.SearchingEnemy && currentState == AIState.SearchingEnemy)
        {
            dataCollector.CheckBehaviour(stateData, outerBehaviour);
        }
    }
}
