/*
 * Forwards the first drop of the first non-empty storable list, tested in a fixed priority:
 * orange, purple, yellow, blue, green, white. With orange and purple empty and two yellow drops,
 * yellow drop 0 is passed on. When every list is empty nothing runs.
 */
using UnityEngine;
[CreateAssetMenu(menuName = "IOUtils/AI/Logics/Getter/GetRarestStorable")]
public class AILogic_GetRarestStorable : AILogic_DataProducer
{
    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour)
    {
        if(stateData.storableOrangeDrops.Count > 0)
        {
            // Only one drop is forwarded per call, even when several lists hold drops.
            dataCollector.CheckBehaviour(stateData, outerBehaviour, stateData.storableOrangeDrops[0]);
        }
        else if (stateData.storablePurpleDrops.Count > 0)
        {
            dataCollector.CheckBehaviour(stateData, outerBehaviour, stateData.storablePurpleDrops[0]);
        }
        else if (stateData.storableYellowDrops.Count > 0)
        {
            dataCollector.CheckBehaviour(stateData, outerBehaviour, stateData.storableYellowDrops[0]);
        }
        else if (stateData.storableBlueDrops.Count > 0)
        {
            dataCollector.CheckBehaviour(stateData, outerBehaviour, stateData.storableBlueDrops[0]);
        }
        else if (stateData.storableGreenDrops.Count > 0)
        {
            dataCollector.CheckBehaviour(stateData, outerBehaviour, stateData.storableGreenDrops[0]);
        }
        else if (stateData.storableWhiteDrops.Count > 0)
        {
            dataCollector.CheckBehaviour(stateData, outerBehaviour, stateData.storableWhiteDrops[0]);
        }
    }
}
