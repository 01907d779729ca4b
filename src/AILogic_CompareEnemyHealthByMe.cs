/*
 * Compares an enemy's health with the player's, using compareAmount as a margin, and forwards the
 * enemy to dataCollector, if set, when the comparison holds. Both values come from each object's
 * HealthSetter component.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/IfCases/CompareEnemyHealthByMe")]
public class AILogic_CompareEnemyHealthByMe : AILogic_DataProducer
{
    [Header("Health Comparison")]
    public CompareCondition compareCondition;
    /// <summary>
    /// Margin in health points: Lower and LowerEqual subtract it from the player's health, Greater
    /// and GreaterEqual add it, and Equal ignores it.
    /// </summary>
    public float compareAmount;
    /// <summary>
    /// Absolute health values rather than rates, so objects with different max health are compared
    /// only by current points.
    /// </summary>
    float enemyHealth, playerHealth;

    public override void CheckBehaviour(StateData stateData, AIBehaviour behaviour, Player enemy)
    {
        enemyHealth = enemy.GetComponent<HealthSetter>().health;
        playerHealth = stateData.player.GetComponent<HealthSetter>().health;

        if (compareCondition == CompareCondition.Equal)
        {
            if (enemyHealth == playerHealth)
            {
                if (dataCollector != null)
                {
                    dataCollector.CheckBehaviour(stateData, behaviour, enemy);
                }
            }
        }
        else if (compareCondition == CompareCondition.Lower)
        {
            // Example: with player health 100 and compareAmount 20, Lower passes for an enemy at
            // 70 (70 < 80) but not at 85.
            if (enemyHealth < playerHealth - compareAmount)
            {
                if (dataCollector != null)
                {
                    dataCollector.CheckBehaviour(stateData, behaviour, enemy);
                }
            }
        }
        else if (compareCondition == CompareCondition.LowerEqual)
        {
            if (enemyHealth <= playerHealth - compareAmount)
            {
                if (dataCollector != null)
                {
                    dataCollector.CheckBehaviour(stateData, behaviour, enemy);
                }
            }
        }
        else if (compareCondition == CompareCondition.Greater)
        {
            // With the same numbers, Greater needs the enemy above 120, so an enemy between 80 and
            // 120 passes neither Lower nor Greater.
            if (enemyHealth > playerHealth + compareAmount)
            {
                if (dataCollector != null)
                {
                    dataCollector.CheckBehaviour(stateData, behaviour, enemy);
                }
            }
        }
        else if (compareCondition == CompareCondition.GreaterEqual)
        {
            if (enemyHealth >= playerHealth + compareAmount)
            {
                if (dataCollector != null)
                {
                    dataCollector.CheckBehaviour(stateData, behaviour, enemy);
                }
            }
        }
    }
}
