/*
 * Passes a player onward only when its damageImmune value is zero or below, so an immune target
 * ends the path here.
 */
using UnityEngine;
[CreateAssetMenu(menuName = "IOUtils/AI/Logics/IfCases/CheckEnemyDamageImmunity")]
public class AILogic_CheckEnemyDamageImmunity : AILogic_DataProducer
{
    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour, Player player)
    {
        if (player.effectSetter.damageImmune <= 0)
        {
            dataCollector.CheckBehaviour(stateData, outerBehaviour, player);
        }
    }
}
