/*
 * Forwards a position to dataCollector only when no collider on layer is found for it, and stays
 * silent otherwise. In Point mode the test is made at the position itself; in Direction mode it
 * covers the straight segment from the player to the position. The Piece overload runs the same
 * tests on the piece's position and forwards that position, so successors always receive a
 * Vector3.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/IfCases/IfThereIsNoLayer")]
public class AILogic_IfThereIsNoLayer : AILogic_DataProducer
{
    public WayType wayType;
    public LayerMask layer;
    RaycastHit2D[] hits;

    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour, Vector3 position)
    {
        if (wayType == WayType.Point)
        {
            // A 0.001-unit ray works as a point test that picks up colliders overlapping the
            // position.
            hits = Physics2D.RaycastAll(position, Vector3.up, 0.001f, layer);
            if (hits.Length == 0)
            {
                dataCollector.CheckBehaviour(stateData, outerBehaviour, position);
            }
        }
        else if (wayType == WayType.Direction)
        {
            // The ray length equals the player-to-position distance, so colliders lying beyond the
            // position do not block it.
            hits = Physics2D.RaycastAll(stateData.player.transform.position, position - stateData.player.transform.position, Vector3.Distance(stateData.player.transform.position, position), layer);
            if (hits.Length == 0)
            {
                dataCollector.CheckBehaviour(stateData, outerBehaviour, position);
            }
        }
    }

    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour, Piece piece)
    {
        if (wayType == WayType.Point)
        {
            hits = Physics2D.RaycastAll(piece.transform.position, Vector3.up, 0.001f, layer);
            if (hits.Length == 0)
            {
                dataCollector.CheckBehaviour(stateData, outerBehaviour, piece.transform.position);
            }
        }
        else if (wayType == WayType.Direction)
        {
            hits = Physics2D.RaycastAll(stateData.player.transform.position, piece.transform.position - stateData.player.transform.position, Vector3.Distance(stateData.player.transform.position, piece.transform.position), layer);
            if (hits.Length == 0)
            {
                dataCollector.CheckBehaviour(stateData, outerBehaviour, piece.transform.position);
            }
        }
    }
}
