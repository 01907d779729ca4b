/*
 * Finds the healer drop nearest the player by a linear scan of stateData.healerDrops and hands
 * that drop to dataCollector; with no healer drops nothing is forwarded.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/Getter/GetClosestsHealer")]
public class AILogic_GetClosestsHealer : AILogic_DataProducer
{
    float minDistance;

    Drop closestsHealer;
    float currentDistance;

    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour)
    {
        if (stateData.healerDrops.Count > 0)
        {
            minDistance = Vector3.Distance(stateData.player.transform.position, stateData.healerDrops[0].transform.position);
            closestsHealer = stateData.healerDrops[0];

            for (int i = 1; i < stateData.healerDrops.Count; i++)
            {
                currentDistance = Vector3.Distance(stateData.player.transform.position, stateData.healerDrops[i].transform.position);
                // The strict comparison keeps the earlier drop on a tie, so with distances 4, 2, 2
                // the drop at index 1 wins.
                if (minDistance > currentDistance)
                {
                    minDistance = currentDistance;
                    closestsHealer = stateData.healerDrops[i];
                }
            }

            dataCollector.CheckBehaviour(stateData, outerBehaviour, closestsHealer);
        }
    }
}
