/*
 * Passes the call to dataCollector based on the player's shading: with requiredCondition true only
 * when shading > 0, and with it false only when shading <= 0.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/IfCases/ImmunityToEverything")]
public class AILogic_ImmunityToEverything : AILogic_DataProducer
{
    public bool requiredCondition;
    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour)
    {
        if(requiredCondition && stateData.player.effectSetter.shading > 0)
        {
            dataCollector.CheckBehaviour(stateData, outerBehaviour);
        }
        else if(!requiredCondition && stateData.player.effectSetter.shading <= 0)
        {
            dataCollector.CheckBehaviour(stateData, outerBehaviour);
        }
    }
}
