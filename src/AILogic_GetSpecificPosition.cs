/*
 * Forwards a configured position, either as an offset from the player's parent (Wall) or as given
 * (World).
 */
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/Getter/GetSpecificPosition")]
public class AILogic_GetSpecificPosition : AILogic_DataProducer
{
    public PositionType positionType;
    /// <summary>
    /// With Wall and the parent at (10,0,0), a position of (1,2,0) becomes (11,2,0).
    /// </summary>
    public Vector3 position;

    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour)
    {
        if (positionType == PositionType.Wall)
        {
            dataCollector.CheckBehaviour(stateData, outerBehaviour, stateData.player.transform.parent.position+position);
        }
        else if (positionType == PositionType.World)
        {
            dataCollector.CheckBehaviour(stateData, outerBehaviour, position);
        }
    }
}
