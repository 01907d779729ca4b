/*
 * Offers each enemy skill object in the state to dataCollector in list order, ending the loop once
 * one makes a behaviour available.
 */
using UnityEngine;
[CreateAssetMenu(menuName = "IOUtils/AI/Logics/ForLoop/ForEverySkillObject")]
public class AILogic_ForEverySkillObject : AILogic_DataProducer
{
    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour)
    {
        for (int i = 0; i < stateData.enemySkillObjes.Count; i++)
        {
            dataCollector.CheckBehaviour(stateData, outerBehaviour, stateData.enemySkillObjes[i]);
            // Without this break a later object could overwrite the target already chosen.
            if (outerBehaviour.available)
            {
                break;
            }
        }
    }
}
