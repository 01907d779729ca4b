using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/Behaviours/GetCloserToClosestEnemy")]
public class AILogic_GetCloserToClosestEnemy : AILogic_BehaviourCase
{
    public override void CheckBehaviour(StateData stateData, AIBehaviour behaviour)
    {
        behaviour.SetAIBehaviour(aibehaviour);
        // Heads for where the closest enemy stands now, without taking it as a target.
        behaviour.targetPosition = stateData.GetClosestsEnemy().transform.position;
        behaviour.targetDirection = (behaviour.targetPosition - stateData.player.transform.position).normalized;
        behaviour.available = true;
    }
}
