/*
 * Gate that compares the player's current health points with a fixed integer amount and forwards
 * to dataCollector, if set, when the comparison holds.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/IfCases/CompareMyHealth")]
public class AILogic_CompareMyHealth : AILogic_DataProducer
{
    public CompareCondition condition;
    /// <summary>
    /// Whole health points, converted to float for each comparison.
    /// </summary>
    public int amount;
    float playerHealth;

    public override void CheckBehaviour(StateData stateData, AIBehaviour behaviour)
    {
        playerHealth = stateData.player.healthSetter.health;

        // amount is on the left, so the operators look reversed: Lower passes when health is below
        // amount, and Greater passes when it is above.
        if (condition == CompareCondition.Equal)
        {
            // Exact equality: with amount 50, health 50 passes but 49.5 does not.
            if (amount == playerHealth)
            {
                if (dataCollector != null)
                {
                    dataCollector.CheckBehaviour(stateData, behaviour);
                }
            }
        }
        else if (condition == CompareCondition.Lower)
        {
            // Example: amount 50 and health 30 give 50 > 30, so Lower passes; at health 50 only
            // LowerEqual, GreaterEqual and Equal pass.
            if (amount > playerHealth)
            {
                if (dataCollector != null)
                {
                    dataCollector.CheckBehaviour(stateData, behaviour);
                }
            }
        }
        else if (condition == CompareCondition.LowerEqual)
        {
            if (amount >= playerHealth)
            {
                if (dataCollector != null)
                {
                    dataCollector.CheckBehaviour(stateData, behaviour);
                }
            }
        }
        else if (condition == CompareCondition.Greater)
        {
            if (amount < playerHealth)
            {
                if (dataCollector != null)
                {
                    dataCollector.CheckBehaviour(stateData, behaviour);
                }
            }
        }
        else if (condition == CompareCondition.GreaterEqual)
        {
            if (amount <= playerHealth)
            {
                if (dataCollector != null)
                {
                    dataCollector.CheckBehaviour(stateData, behaviour);
                }
            }
        }
    }
}
