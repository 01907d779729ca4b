/*
 * Looks up the first skill state whose skill name equals skillName and sends the call to
 * dataCollector when that skill is off cooldown, otherwise to elseCase_collector, so one of the
 * two always runs.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/SkillLogics/IfSkillIsntOnCooldown_v1")]
public class SkillLogic_IfSkillIsntOnCooldown_v1 : AILogic_SkillDataProducer
{
    public AILogic elseCase_collector;

    public override void CheckBehaviour(StateData stateData, AIBehaviour behaviour)
    {
        int index = stateData.skillStates.FindIndex(i => i.skillSetter.skill.skillName == skillName);
        if (!stateData.skillStates[index].skillSetter.onCooldown)
        {
            dataCollector.CheckBehaviour(stateData, behaviour);
        }
        else
        {
            elseCase_collector.CheckBehaviour(stateData, behaviour);
        }
    }
}
