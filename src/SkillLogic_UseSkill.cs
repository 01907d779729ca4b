/*
 * Ends a logic chain by applying aibehaviour to the behaviour and marking it available, whichever
 * overload is reached. The overloads that receive an enemy, a position or a drop also aim
 * targetDirection at it as a unit vector from the player; the parameterless and skill-object
 * overloads leave targetDirection as it was.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/SkillLogics/UseSkill")]
public class SkillLogic_UseSkill : AILogic_BehaviourCase
{

    public override void CheckBehaviour(StateData stateData, AIBehaviour behaviour)
    {
        behaviour.SetAIBehaviour(aibehaviour);
        behaviour.available = true;
    }

    public override void CheckBehaviour(StateData stateData, AIBehaviour behaviour, SkillObjeController skillObject)
    {
        behaviour.SetAIBehaviour(aibehaviour);
        behaviour.available = true;
    }

    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour, Player enemy)
    {
        outerBehaviour.SetAIBehaviour(aibehaviour);
        outerBehaviour.available = true;
        // With the player at (0,0,0) and the enemy at (3,4,0), targetDirection becomes
        // (0.6,0.8,0).
        outerBehaviour.targetDirection = (enemy.transform.position - stateData.player.transform.position).normalized;
    }

    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour, Vector3 position)
    {
        outerBehaviour.SetAIBehaviour(aibehaviour);
        outerBehaviour.available = true;
        outerBehaviour.targetDirection = (position - stateData.player.transform.position).normalized;
    }

    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour, Drop drop)
    {
        outerBehaviour.SetAIBehaviour(aibehaviour);
        outerBehaviour.available = true;
        outerBehaviour.targetDirection = (drop.transform.position - stateData.player.transform.position).normalized;
    }
}
