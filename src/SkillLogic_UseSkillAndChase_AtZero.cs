/*
 * Applies aibehaviour, targets the closest enemy from stateData.GetClosestsEnemy, aims
 * targetDirection at it as a unit vector from the player, and marks the behaviour available.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/SkillLogics/UseSkillAndChase_AtZero")]
public class SkillLogic_UseSkillAndChase_AtZero : AILogic_BehaviourCase
{
    public override void CheckBehaviour(StateData stateData, AIBehaviour behaviour)
    {
        behaviour.SetAIBehaviour(aibehaviour);

        behaviour.targetPlayer = stateData.GetClosestsEnemy();

        behaviour.targetDirection = (behaviour.targetPlayer.transform.position - stateData.player.transform.position).normalized;
        behaviour.available = true;


    }
}
