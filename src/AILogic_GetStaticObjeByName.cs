/*
 * Searches the state's static objects for the first whose name equals objectName and forwards it;
 * later duplicates are ignored, and no match runs nothing.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/Getter/GetStaticObjeByName")]
public class AILogic_GetStaticObjeByName : AILogic_DataProducer
{
    public string objectName;
    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour)
    {
        for (int i = 0; i < stateData.staticObjects.Count; i++)
        {
            if (stateData.staticObjects[i].name == objectName)
            {
                dataCollector.CheckBehaviour(stateData, outerBehaviour, stateData.staticObjects[i]);
                break;
            }
        }
    }
}
