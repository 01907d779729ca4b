/*
 * Counts the player's skills of requiredSkillType that are off cooldown. It then forwards to
 * dataCollector when requiredCount compares to that count as compareCondition asks.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/IfCases/CheckActiveSkillCount")]
public class AILogic_CompareActiveSkillCount : AILogic_DataProducer
{
    public SkillType requiredSkillType;
    public CompareCondition compareCondition;
    public int requiredCount;
    int activeSkillCount;

    public override void CheckBehaviour(StateData stateData, AIBehaviour behaviour)
    {
        // Reset on each call because the field persists between evaluations.
        activeSkillCount = 0;
        for (int i = 0; i < stateData.skillStates.Count; i++)
        {
            // Example: three skills of the type with one on cooldown give 2, so GreaterEqual with
            // requiredCount 2 passes and Greater does not.
            if (stateData.skillStates[i].skillSetter.skill.skillType == requiredSkillType)
            {
                if (!stateData.skillStates[i].skillSetter.onCooldown)
                {
                    activeSkillCount++;
                }
            }
        }

        // requiredCount is on the left, so Lower means fewer active skills than required; an empty
        // skillStates list gives 0, and dataCollector is called without a null check.
        if (compareCondition == CompareCondition.Equal)
        {
            if (requiredCount == activeSkillCount)
            {
                dataCollector.CheckBehaviour(stateData, behaviour);
            }
        }
        else if (compareCondition == CompareCondition.Lower)
        {
            if (requiredCount > activeSkillCount)
            {
                dataCollector.CheckBehaviour(stateData, behaviour);
            }
        }
        else if (compareCondition == CompareCondition.LowerEqual)
        {
            if (requiredCount >= activeSkillCount)
            {
                dataCollector.CheckBehaviour(stateData, behaviour);
            }
        }
        else if (compareCondition == CompareCondition.Greater)
        {
            if (requiredCount < activeSkillCount)
            {
                dataCollector.CheckBehaviour(stateData, behaviour);
            }
        }
        else if (compareCondition == CompareCondition.GreaterEqual)
        {
            if (requiredCount <= activeSkillCount)
            {
                dataCollector.CheckBehaviour(stateData, behaviour);
            }
        }
    }
}
