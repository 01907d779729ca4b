/*
 * Builds a point at the player's x with a chosen y and z of 0: Wall adds wantedY to the parent's
 * y, World uses wantedY as is. Player x 3, parent y 10 and wantedY 1.5 give (3,11.5,0) or
 * (3,1.5,0).
 */
using UnityEngine;
[CreateAssetMenu(menuName = "IOUtils/AI/Logics/Getter/GetClosestsYAxisVector")]
public class AILogic_GetClosestsYAxiyVector : AILogic_DataProducer
{
    public float wantedY;
    public PositionType positionType;
    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour)
    {
        if (positionType == PositionType.Wall)
        {
            dataCollector.CheckBehaviour(stateData, outerBehaviour, new Vector3(stateData.player.transform.position.x, stateData.player.transform.parent.position.y + wantedY, 0));
        }
        else if (positionType == PositionType.World)
        {
            dataCollector.CheckBehaviour(stateData, outerBehaviour, new Vector3(stateData.player.transform.position.x, wantedY, 0));
        }
    }
}
