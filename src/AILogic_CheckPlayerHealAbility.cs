/*
 * Gate in an AI logic chain that forwards to dataCollector, if set, according to the heal
 * prohibitor on the player's EffectSetter and the chosen condition.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/IfCases/ChecPlayerHealAbility")]
public class AILogic_CheckPlayerHealAbility : AILogic_DataProducer
{
    public bool condition;

    public override void CheckBehaviour(StateData stateData, AIBehaviour behaviour)
    {
        // The split is at zero with <= and >, so every prohibitor value satisfies exactly one of
        // the two branches.
        if (condition && stateData.player.GetComponent<EffectSetter>().healProhibitor <= 0)
        {
            if (dataCollector != null)
            {
                dataCollector.CheckBehaviour(stateData, behaviour);
            }
        }
        else if (!condition && stateData.player.GetComponent<EffectSetter>().healProhibitor > 0)
        {
            if (dataCollector != null)
            {
                dataCollector.CheckBehaviour(stateData, behaviour);
            }
        }
    }
}
