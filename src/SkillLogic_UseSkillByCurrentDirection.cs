/*
 * Applies aibehaviour and marks the behaviour available, aiming along the player's current
 * controller direction exactly as stored, without normalizing it.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/SkillLogics/UseSkillByPlayerDirection")]
public class SkillLogic_UseSkillByCurrentDirection : AILogic_BehaviourCase
{
    public override void CheckBehaviour(StateData stateData, AIBehaviour behaviour)
    {
        behaviour.SetAIBehaviour(aibehaviour);

        behaviour.targetDirection = stateData.player.controller.direction;
        behaviour.available = true;
    }
}
