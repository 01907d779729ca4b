/*
 * Multi-branch distance switch. Each overload measures the distance from the player to a target
 * and walks the conditions list in order. It hands the target to the dataCollector of the first
 * entry whose comparison holds and then returns, so at most one entry fires per call and nothing
 * is forwarded if none matches. Player, GameObject, TargetBuild and Drop targets are measured by
 * transform position. The SkillObjeController overload first reduces its effectors to the nearest
 * one through GetClosestsEffector and compares that minimum distance.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/IfCases/CompareDistanceByMe")]
public class AILogic_CompareDistanceByMe_v2 : AILogic
{
    /// <summary>
    /// Order matters, because entries act like an if/else-if chain. Example: with [Lower 5, Lower
    /// 10], a distance of 3 fires only the first entry, 7 fails the first and fires the second, and
    /// 12 fires neither.
    /// </summary>
    public List<Elif_CompareCondition> conditions;
    /// <summary>
    /// Shared by the Player, GameObject, TargetBuild and Drop overloads and rewritten at the start
    /// of each.
    /// </summary>
    float betweenDistance;
    /// <summary>
    /// minDistance is written by GetClosestsEffector and read only by the SkillObjeController
    /// overload; currentDistance is the scan's scratch value.
    /// </summary>
    float minDistance, currentDistance;
    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour, Player enemy)
    {
        // Computed once before the loop so every entry compares the same value.
        betweenDistance = Vector3.Distance(enemy.transform.position, stateData.player.transform.position);

        // An empty conditions list forwards nothing; each entry's dataCollector is called without
        // a null check, so it must be assigned on any entry that can match.
        for (int i = 0; i < conditions.Count; i++)
        {
            if (conditions[i].condition == CompareCondition.Equal)
            {
                // requiredCount holds the distance threshold in world units; Equal needs an exact
                // float match.
                if (conditions[i].requiredCount == betweenDistance)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, outerBehaviour, enemy);
                    // Returning here stops later entries from also matching, for example a
                    // LowerEqual 10 entry placed after a Lower 5 one.
                    return;
                }
            }
            else if (conditions[i].condition == CompareCondition.Greater)
            {
                // Unlike the health checks, the measured value is on the left here, so Greater
                // means farther than requiredCount.
                if (betweenDistance > conditions[i].requiredCount)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, outerBehaviour, enemy);
                    return;
                }
            }
            else if (conditions[i].condition == CompareCondition.GreaterEqual)
            {
                if (betweenDistance >= conditions[i].requiredCount)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, outerBehaviour, enemy);
                    return;
                }
            }
            else if (conditions[i].condition == CompareCondition.Lower)
            {
                // Example: requiredCount 2 with a target 1.5 units away passes Lower and ends the
                // walk.
                if (betweenDistance < conditions[i].requiredCount)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, outerBehaviour, enemy);
                    return;
                }
            }
            else if (conditions[i].condition == CompareCondition.LowerEqual)
            {
                // LowerEqual includes the threshold: at exactly requiredCount it passes where
                // Lower would move on to the next entry.
                if (betweenDistance <= conditions[i].requiredCount)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, outerBehaviour, enemy);
                    return;
                }
            }
        }
    }
    /// <summary>
    /// Same first-match walk for a GameObject target, forwarding the GameObject itself.
    /// </summary>
    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour, GameObject gameObject)
    {
        // Only the position is read from the GameObject; no component is looked up.
        betweenDistance = Vector3.Distance(gameObject.transform.position, stateData.player.transform.position);

        for (int i = 0; i < conditions.Count; i++)
        {
            if (conditions[i].condition == CompareCondition.Equal)
            {
                if (conditions[i].requiredCount == betweenDistance)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, outerBehaviour, gameObject);
                    return;
                }
            }
            else if (conditions[i].condition == CompareCondition.Greater)
            {
                if (betweenDistance > conditions[i].requiredCount)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, outerBehaviour, gameObject);
                    return;
                }
            }
            else if (conditions[i].condition == CompareCondition.GreaterEqual)
            {
                if (betweenDistance >= conditions[i].requiredCount)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, outerBehaviour, gameObject);
                    return;
                }
            }
            else if (conditions[i].condition == CompareCondition.Lower)
            {
                if (betweenDistance < conditions[i].requiredCount)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, outerBehaviour, gameObject);
                    return;
                }
            }
            else if (conditions[i].condition == CompareCondition.LowerEqual)
            {
                if (betweenDistance <= conditions[i].requiredCount)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, outerBehaviour, gameObject);
                    return;
                }
            }
        }
    }
    /// <summary>
    /// Same first-match walk for a TargetBuild target.
    /// </summary>
    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour, TargetBuild targetBuild)
    {
        betweenDistance = Vector3.Distance(targetBuild.transform.position, stateData.player.transform.position);
        for (int i = 0; i < conditions.Count; i++)
        {
            if (conditions[i].condition == CompareCondition.Equal)
            {
                if (conditions[i].requiredCount == betweenDistance)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, outerBehaviour, targetBuild);
                    return;
                }
            }
            else if (conditions[i].condition == CompareCondition.Greater)
            {
                if (betweenDistance > conditions[i].requiredCount)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, outerBehaviour, targetBuild);
                    return;
                }
            }
            else if (conditions[i].condition == CompareCondition.GreaterEqual)
            {
                if (betweenDistance >= conditions[i].requiredCount)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, outerBehaviour, targetBuild);
                    return;
                }
            }
            else if (conditions[i].condition == CompareCondition.Lower)
            {
                if (betweenDistance < conditions[i].requiredCount)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, outerBehaviour, targetBuild);
                    return;
                }
            }
            else if (conditions[i].condition == CompareCondition.LowerEqual)
            {
                if (betweenDistance <= conditions[i].requiredCount)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, outerBehaviour, targetBuild);
                    return;
                }
            }
        }
    }
    /// <summary>
    /// Same first-match walk for a Drop target, measured from the Drop's transform.
    /// </summary>
    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour, Drop drop)
    {
        betweenDistance = Vector3.Distance(drop.transform.position, stateData.player.transform.position);
        for (int i = 0; i < conditions.Count; i++)
        {
            if (conditions[i].condition == CompareCondition.Equal)
            {
                if (conditions[i].requiredCount == betweenDistance)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, outerBehaviour, drop);
                    return;
                }
            }
            else if (conditions[i].condition == CompareCondition.Greater)
            {
                if (betweenDistance > conditions[i].requiredCount)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, outerBehaviour, drop);
                    return;
                }
            }
            else if (conditions[i].condition == CompareCondition.GreaterEqual)
            {
                if (betweenDistance >= conditions[i].requiredCount)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, outerBehaviour, drop);
                    return;
                }
            }
            else if (conditions[i].condition == CompareCondition.Lower)
            {
                if (betweenDistance < conditions[i].requiredCount)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, outerBehaviour, drop);
                    return;
                }
            }
            else if (conditions[i].condition == CompareCondition.LowerEqual)
            {
                if (betweenDistance <= conditions[i].requiredCount)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, outerBehaviour, drop);
                    return;
                }
            }
        }
    }
    /// <summary>
    /// For a skill object, the comparison uses the nearest of its effectors rather than the
    /// object's own position.
    /// </summary>
    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour, SkillObjeController skillObjeController)
    {
        // Must run before the loop, because it sets minDistance, which every branch below reads.
        GetClosestsEffector(stateData.player, skillObjeController);
        for (int i = 0; i < conditions.Count; i++)
        {
            if (conditions[i].condition == CompareCondition.Equal)
            {
                // Example: effectors at 8, 3 and 5 units give minDistance 3, so a Lower 4 entry
                // fires even though most effectors are farther away.
                if (conditions[i].requiredCount == minDistance)
                {
                    // The SkillObjeController is forwarded to the entry's collector, not the
                    // effector that was chosen.
                    conditions[i].dataCollector.CheckBehaviour(stateData, outerBehaviour, skillObjeController);
                    return;
                }
            }
            else if (conditions[i].condition == CompareCondition.Greater)
            {
                if (minDistance > conditions[i].requiredCount)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, outerBehaviour, skillObjeController);
                    return;
                }
            }
            else if (conditions[i].condition == CompareCondition.GreaterEqual)
            {
                if (minDistance >= conditions[i].requiredCount)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, outerBehaviour, skillObjeController);
                    return;
                }
            }
            else if (conditions[i].condition == CompareCondition.Lower)
            {
                if (minDistance < conditions[i].requiredCount)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, outerBehaviour, skillObjeController);
                    return;
                }
            }
            else if (conditions[i].condition == CompareCondition.LowerEqual)
            {
                if (minDistance <= conditions[i].requiredCount)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, outerBehaviour, skillObjeController);
                    return;
                }
            }
        }
    }
    /// <summary>
    /// Linear scan for the smallest player-to-effector distance; it stores the result in
    /// minDistance instead of returning it.
    /// </summary>
    void GetClosestsEffector(Player player, SkillObjeController skillObjeController)
    {
        // Seeds the minimum with the first effector, so effectors must hold at least one element
        // or indexing it fails.
        minDistance = Vector3.Distance(player.transform.position, skillObjeController.effectors[0].transform.position);
        // Starts at 1 because index 0 already seeded the minimum; with a single effector the loop
        // body never runs.
        for (int j = 1; j < skillObjeController.effectors.Length; j++)
        {
            currentDistance = Vector3.Distance(player.transform.position, skillObjeController.effectors[j].transform.position);
            // Strict comparison, so a tie keeps the earlier value; only the distance is recorded,
            // not which effector produced it.
            if (minDistance > currentDistance)
            {
                minDistance = currentDistance;
            }
        }
    }
}
