/*
 * Turns a target into a unit direction from the player, rotated about the z axis before being
 * forwarded. The TargetBuild, GameObject and Player overloads only reduce their argument to a
 * position and delegate to the Vector3 overload.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/Getter/GetDirectionFromPosition")]
public class AILogic_GetDirectionFromPosition : AILogic_DataProducer
{
    /// <summary>
    /// Specific rotates by angle, Random by an angle between angleStart and angleEnd; any other
    /// value forwards nothing.
    /// </summary>
    public DirectionType directionType;
    [Header("Angle")]
    public float angle;
    [Header("RandomBetween")]
    public float angleStart;
    public float angleEnd;
    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour, TargetBuild targetBuild)
    {
        CheckBehaviour(stateData, outerBehaviour, targetBuild.transform.position);
    }
    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour, GameObject gameObject)
    {
        CheckBehaviour(stateData, outerBehaviour, gameObject.transform.position);
    }
    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour, Player player)
    {
        CheckBehaviour(stateData, outerBehaviour, player.transform.position);
    }
    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour, Vector3 pos)
    {
        if (directionType == DirectionType.Specific)
        {
            // Player at the origin and pos (0,5,0) give (0,1,0), and an angle of 90 turns it to
            // (-1,0,0). If pos equals the player's position, normalized yields a zero vector.
            dataCollector.CheckBehaviour(stateData, outerBehaviour,Quaternion.Euler(0, 0, angle) * (pos - stateData.player.transform.position).normalized);
        }
        else if (directionType == DirectionType.Random)
        {
            dataCollector.CheckBehaviour(stateData, outerBehaviour, Quaternion.Euler(0,0, Random.Range(angleStart, angleEnd)) * (pos - stateData.player.transform.position).normalized);
        }
    }
}
