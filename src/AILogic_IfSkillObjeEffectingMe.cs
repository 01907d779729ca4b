/*
 * Tests whether the player stands inside a given skill object's range collider and, if so, passes
 * that skill object on to dataCollector.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/IfCases/IfSkillObjeEffectingMe")]
public class AILogic_IfSkillObjeEffectingMe : AILogic_DataProducer
{
    Vector2 playerPos;
    RaycastHit2D[] hits;
    public LayerMask skillLayer;

    public override void CheckBehaviour(StateData stateData, AIBehaviour behaviour, SkillObjeController skillObject)
    {
        playerPos = stateData.player.transform.position;
        // A ray of 0.001 units works as a point test, returning the skill-layer colliders under
        // the player's position.
        hits = Physics2D.RaycastAll(playerPos, Vector3.up, 0.001f, skillLayer);
        for (int i = 0; i < hits.Length; i++)
        {
            if (skillObject.rangeCollider == hits[i].collider)
            {
                if (dataCollector != null)
                {
                    dataCollector.CheckBehaviour(stateData, behaviour, skillObject);
                }
            }
        }
    }
}
