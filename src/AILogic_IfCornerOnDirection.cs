/*
 * Casts a ray from the player along its controller direction, up to distance units on layerMask;
 * on a hit it forwards the struck Wall's oppositeDirection to dataCollector, and on a miss it
 * forwards nothing.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/IfCase/IfCornerOnDirection")]
public class AILogic_IfCornerOnDirection : AILogic_DataProducer
{
    public float distance;
    public LayerMask layerMask;
    Wall wall;
    RaycastHit2D hit;
    public override void CheckBehaviour(StateData stateData, AIBehaviour behaviour)
    {
        hit = Physics2D.Raycast(stateData.player.transform.position, stateData.player.controller.direction, distance, layerMask);

        if (hit.collider != null)
        {
            wall = hit.collider.gameObject.GetComponent<Wall>();

            dataCollector.CheckBehaviour(stateData, behaviour, wall.oppositeDirection);
        }
    }
}
