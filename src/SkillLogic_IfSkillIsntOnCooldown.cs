/*
 * Looks up the skill state whose skill name equals skillName, taking the first match, and passes
 * the call to dataCollector only when that skill is not on cooldown.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/SkillLogics/IfSkillIsntOnCooldown")]
public class SkillLogic_IfSkillIsntOnCooldown : AILogic_SkillDataProducer
{
	public override void CheckBehaviour(StateData stateData, AIBehaviour behaviour)
	{
        int index = stateData.skillStates.FindIndex(i => i.skillSetter.skill.skillName == skillName);
        if (!stateData.skillStates[index].skillSetter.onCooldown)
        {
            dataCollector.CheckBehaviour(stateData, behaviour);
        }    
	}
}
