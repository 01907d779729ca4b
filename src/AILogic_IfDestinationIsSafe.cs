/*
 * Forwards a move only when no skill range of another team lies across its path. Both overloads
 * cast a ray from the player on activeSkillRangeLayer and mark the way unsafe if any hit belongs
 * to a skill object whose player has a different teamNo. Ranges from the player's own team never
 * block, and no hits at all counts as safe.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/IfCases/IfDestinationIsSafe")]
public class AILogic_IfDestinationIsSafe : AILogic_DataProducer
{
    public LayerMask activeSkillRangeLayer;

    RaycastHit2D[] hits;
    bool safe;
    Vector3 direction;
    float distance;

    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour, Vector3 direction)
    {
        safe = true;
        // The ray length is fixed at 2.5 units, so only the first 2.5 units along direction are
        // checked, however far the move goes.
        hits = Physics2D.RaycastAll(stateData.player.transform.position, direction, 2.5f, activeSkillRangeLayer);
        for (int i = 0; i < hits.Length; i++)
        {
            if (hits[i].collider.GetComponent<SkillObjePointer>().skillObjeController.player.teamNo != stateData.player.teamNo)
            {
                safe = false;
            }
        }

        if (safe)
        {
            if (dataCollector != null)
            {
                dataCollector.CheckBehaviour(stateData, outerBehaviour, direction);
            }
        }
    }

    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour, Piece piece)
    {
        safe = true;
        direction = piece.transform.position - stateData.player.transform.position;
        distance = Vector3.Distance(stateData.player.transform.position, piece.transform.position);

        // Here the ray spans exactly the distance to the piece, and the piece's position, not the
        // piece itself, is what gets forwarded.
        hits = Physics2D.RaycastAll(stateData.player.transform.position, direction, distance, activeSkillRangeLayer);
        for (int i = 0; i < hits.Length; i++)
        {
            if (hits[i].collider.GetComponent<SkillObjePointer>().skillObjeController.player.teamNo != stateData.player.teamNo)
            {
                safe = false;
            }
        }

        if (safe)
        {
            if (dataCollector != null)
            {
                dataCollector.CheckBehaviour(stateData, outerBehaviour, piece.transform.position);
            }
        }
    }

}
