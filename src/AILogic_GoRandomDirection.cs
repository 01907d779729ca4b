/*
 * Commits to moving along a random heading, marking the behaviour available without setting a
 * target position.
 */
using UnityEngine;
[CreateAssetMenu(menuName = "IOUtils/AI/Logics/Behaviours/GoRandomDirection")]
public class AILogic_GoRandomDirection : AILogic_BehaviourCase
{
    public override void CheckBehaviour(StateData stateData, AIBehaviour behaviour)
    {
        float r = Random.Range(0, 360f);
        // Rotates (1,0,0) about z by r degrees; r = 90 gives (0,1,0).
        Vector3 direction = Quaternion.Euler(0, 0, r) * Vector3.right;
        behaviour.SetAIBehaviour(aibehaviour);
        behaviour.targetDirection = direction;
        behaviour.available = true;
    }
}
