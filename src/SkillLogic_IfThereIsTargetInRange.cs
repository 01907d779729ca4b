/*
 * Counts the targets the named skill can hit right now and runs the first case whose count test
 * holds. SetCounts counts enemies listed both in the skill state's enemiesInRange and in
 * stateData.enemiesOnArea, and builds listed both in its targetBuilds and in
 * stateData.enemyTargetBuilds, skipping any with a nonzero damageImmune. CheckBehaviour then walks
 * cases in order; each case picks the enemy or build count by its targetType, and the first that
 * passes calls its own dataCollector and ends the call. When no case passes, nothing is forwarded
 * and the behaviour is left as it was.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/SkillLogics/IfThereIsTargetInRange")]
public class SkillLogic_IfThereIsTargetInRange : AILogic_SkillUser
{
    public List<Elif_CompareCondition_TargetType> cases;

    bool attackConfirmed;
    int enemyCount = 0;
    int buildCount = 0;

    int skillStateIndex;

    public override void CheckBehaviour(StateData stateData, AIBehaviour behaviour)
    {
        // The counts are fields, so they are cleared before each run; without this a second call
        // would add onto the first call's totals.
        enemyCount = 0;
        buildCount = 0;

        // The index must be set before SetCounts, which reads the skill state at that index.
        skillStateIndex = stateData.FindIndexOfSkill(skillName);

        SetCounts(stateData);
        
        // Tests read count against requiredCount, so Lower means count < requiredCount. With 2
        // enemies and cases Greater Enemy 2 then GreaterEqual Enemy 1, the first fails because 2 >
        // 2 is false, and the second runs.
        for (int i = 0; i < cases.Count; i++)
        {
            if (cases[i].condition == CompareCondition.Equal)
            {
                // A case whose targetType is neither Enemy nor Build, or whose condition matches
                // no branch, is skipped.
                if (cases[i].targetType == TargetType.Enemy)
                {
                    if (enemyCount == cases[i].requiredCount)
                    {
                        cases[i].dataCollector.CheckBehaviour(stateData, behaviour);
                        return;
                    }
                }
                else if (cases[i].targetType == TargetType.Build)
                {
                    if (buildCount == cases[i].requiredCount)
                    {
                        cases[i].dataCollector.CheckBehaviour(stateData, behaviour);
                        return;
                    }
                }
            }
            else if (cases[i].condition == CompareCondition.Greater)
            {
                if (cases[i].targetType == TargetType.Enemy)
                {
                    if (enemyCount > cases[i].requiredCount)
                    {
                        cases[i].dataCollector.CheckBehaviour(stateData, behaviour);
                        return;
                    }
                }
                else if (cases[i].targetType == TargetType.Build)
                {
                    if (buildCount > cases[i].requiredCount)
                    {
                        cases[i].dataCollector.CheckBehaviour(stateData, behaviour);
                        return;
                    }
                }
            }
            else if (cases[i].condition == CompareCondition.GreaterEqual)
            {
                if (cases[i].targetType == TargetType.Enemy)
                {
                    if (enemyCount >= cases[i].requiredCount)
                    {
                        cases[i].dataCollector.CheckBehaviour(stateData, behaviour);
                        return;
                    }
                }
                else if (cases[i].targetType == TargetType.Build)
                {
                    if (buildCount >= cases[i].requiredCount)
                    {
                        cases[i].dataCollector.CheckBehaviour(stateData, behaviour);
                        return;
                    }
                }
            }
            else if (cases[i].condition == CompareCondition.Lower)
            {
                if (cases[i].targetType == TargetType.Enemy)
                {
                    if (enemyCount < cases[i].requiredCount)
                    {
                        cases[i].dataCollector.CheckBehaviour(stateData, behaviour);
                        return;
                    }
                }
                else if (cases[i].targetType == TargetType.Build)
                {
                    if (buildCount < cases[i].requiredCount)
                    {
                        cases[i].dataCollector.CheckBehaviour(stateData, behaviour);
                        return;
                    }
                }

            }
            else if (cases[i].condition == CompareCondition.LowerEqual)
            {
                if (cases[i].targetType == TargetType.Enemy)
                {
                    if (enemyCount <= cases[i].requiredCount)
                    {
                        cases[i].dataCollector.CheckBehaviour(stateData, behaviour);
                        return;
                    }
                }
                else if (cases[i].targetType == TargetType.Build)
                {
                    if (buildCount <= cases[i].requiredCount)
                    {
                        cases[i].dataCollector.CheckBehaviour(stateData, behaviour);
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Cross-checks the lists with nested loops: each pair of equal entries whose target has
    /// damageImmune 0 adds one, so an enemy that is in range but absent from enemiesOnArea is not
    /// counted.
    /// </summary>
    void SetCounts(StateData stateData)
    {
        for (int i = 0; i < stateData.skillStates[skillStateIndex].enemiesInRange.Count; i++)
        {
            for (int j = 0; j < stateData.enemiesOnArea.Count; j++)
            {
                if (stateData.skillStates[skillStateIndex].enemiesInRange[i] == stateData.enemiesOnArea[j])
                {
                    if (stateData.enemiesOnArea[j].effectSetter.damageImmune == 0)
                    {
                        enemyCount++;
                    }
                }
            }
        }

        // Builds follow the same rule: three builds in range, two of them in enemyTargetBuilds and
        // one of those immune, give a buildCount of 1.
        for (int i = 0; i < stateData.skillStates[skillStateIndex].targetBuilds.Count; i++)
        {
            for (int j = 0; j < stateData.enemyTargetBuilds.Count; j++)
            {
                if (stateData.skillStates[skillStateIndex].targetBuilds[i] == stateData.enemyTargetBuilds[j])
                {
                    if (stateData.enemyTargetBuilds[j].effectSetter.damageImmune == 0)
                    {
                        buildCount++;
                    }
                }
            }
        }
    }
}
