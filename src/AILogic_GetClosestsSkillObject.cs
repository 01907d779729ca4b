/*
 * Asks the state for its closest skill object and forwards it, skipping the call when no
 * dataCollector is assigned.
 */
using UnityEngine;
[CreateAssetMenu(menuName = "IOUtils/AI/Logics/Getter/GetClosestsEnemySkillObject")]
public class AILogic_GetClosestsSkillObject : AILogic_DataProducer
{
    /// <summary>
    /// Overwritten on each call.
    /// </summary>
    SkillObjeController skillObject;
    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour)
    {
        skillObject = stateData.GetClosestsSkillObject();
        if(dataCollector != null)
        {
            dataCollector.CheckBehaviour(stateData, outerBehaviour, skillObject);
        }
    }
}
