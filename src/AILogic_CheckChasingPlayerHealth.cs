/*
 * Chooses a branch by the health fraction of a chased player, either the one the acting player's
 * controller reports or one handed in by an earlier node. Both overloads compute health divided by
 * maxHealth, then walk the ordered condition list and run the first entry whose comparison holds,
 * passing that same player onward so the next node works on the target that was measured. Entries
 * after the first match are skipped, and when no entry matches nothing runs.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/IfCases/CheckChasingEnemyHealth")]
public class AILogic_CheckChasingPlayerHealth : AILogic
{
    /// <summary>
    /// Float thresholds compared with the fraction, e.g. 0.5 for half health.
    /// </summary>
    public List<Elif_CompareCondition_float> conditions;
    /// <summary>
    /// Overwritten on each call by either overload.
    /// </summary>
    private float healthRate;
    /// <summary>
    /// Set only by the overload without a player argument and reused as the player handed
    /// downstream.
    /// </summary>
    private Player chasingPlayer;
    public override void CheckBehaviour(StateData stateData, AIBehaviour behaviour)
    {
        // This overload finds its own target through the acting player's controller, so it needs
        // no earlier node to supply one.
        chasingPlayer = stateData.player.controller.GetChasingPlayer();
        healthRate = chasingPlayer.healthSetter.health / chasingPlayer.healthSetter.maxHealth;
        for (int i = 0; i < conditions.Count; i++)
        {
            if (conditions[i].condition == CompareCondition.Equal)
            {
                if (conditions[i].requiredCount == healthRate)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, behaviour, chasingPlayer);
                    break;
                }
            }
            else if (conditions[i].condition == CompareCondition.Lower)
            {
                // Fraction below the threshold: with requiredCount 0.5, a fraction of 0.25 matches
                // Lower while exactly 0.5 does not.
                if (conditions[i].requiredCount > healthRate)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, behaviour, chasingPlayer);
                    break;
                }
            }
            else if (conditions[i].condition == CompareCondition.LowerEqual)
            {
                if (conditions[i].requiredCount >= healthRate)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, behaviour, chasingPlayer);
                    break;
                }
            }
            else if (conditions[i].condition == CompareCondition.Greater)
            {
                // Fraction above the threshold: 0.75 against 0.5 matches Greater.
                if (conditions[i].requiredCount < healthRate)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, behaviour, chasingPlayer);
                    break;
                }
            }
            else if (conditions[i].condition == CompareCondition.GreaterEqual)
            {
                if (conditions[i].requiredCount <= healthRate)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, behaviour, chasingPlayer);
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Same comparison walk as above, but the player measured and forwarded is the one given by the
    /// calling node, and chasingPlayer is left unchanged.
    /// </summary>
    public override void CheckBehaviour(StateData stateData, AIBehaviour behaviour, Player outerChasingPlayer)
    {
        healthRate = outerChasingPlayer.healthSetter.health / outerChasingPlayer.healthSetter.maxHealth;
        for (int i = 0; i < conditions.Count; i++)
        {
            if (conditions[i].condition == CompareCondition.Equal)
            {
                if (conditions[i].requiredCount == healthRate)
                {
                    // The given player, not the controller's target, travels downstream.
                    conditions[i].dataCollector.CheckBehaviour(stateData, behaviour, outerChasingPlayer);
                    break;
                }
            }
            else if (conditions[i].condition == CompareCondition.Lower)
            {
                if (conditions[i].requiredCount > healthRate)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, behaviour, outerChasingPlayer);
                    break;
                }
            }
            else if (conditions[i].condition == CompareCondition.LowerEqual)
            {
                if (conditions[i].requiredCount >= healthRate)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, behaviour, outerChasingPlayer);
                    break;
                }
            }
            else if (conditions[i].condition == CompareCondition.Greater)
            {
                if (conditions[i].requiredCount < healthRate)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, behaviour, outerChasingPlayer);
                    break;
                }
            }
            else if (conditions[i].condition == CompareCondition.GreaterEqual)
            {
                if (conditions[i].requiredCount <= healthRate)
                {
                    conditions[i].dataCollector.CheckBehaviour(stateData, behaviour, outerChasingPlayer);
                    break;
                }
            }
        }
    }
}
