/*
 * Tries the controller's safe places nearest first: sorts them by distance to the player and
 * forwards each position until one makes a behaviour available.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/ForLoop/ForEverySafePoint")]
public class AILogic_ForEverySafePoint : AILogic_DataProducer
{
    private List<Transform> sortedSafePoints;
    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour, SkillObjeController skillObjeController)
    {
        // Rebuilt on every call; points 5, 2 and 8 units away are tried in the order 2, 5, 8, and
        // ties keep their original order.
        sortedSafePoints = skillObjeController.safePlaces.OrderBy(i => Vector3.Distance(i.transform.position, stateData.player.transform.position)).ToList();
        for (int i = 0; i < sortedSafePoints.Count; i++)
        {
            dataCollector.CheckBehaviour(stateData, outerBehaviour, sortedSafePoints[i].transform.position);
            if (outerBehaviour.available)
            {
                break;
            }
        }
    }
}
