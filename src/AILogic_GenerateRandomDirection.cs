using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/TryUntil/GenerateRandomDirection")]
public class AILogic_GenerateRandomDirection : AILogic_DataProducer
{
    public AILogic elseCaseCollector;
    public int maxTryCount;
    Vector3 randDirection;
    int tryCount;
    float rand;

    public override void CheckBehaviour(StateData stateData, AIBehaviour outerBehaviour)
    {
        tryCount = 0;
        // The first maxTryCount + 1 tries go to dataCollector, as many more to elseCaseCollector;
        // if neither sets available by then, the behaviour stays unavailable.
        while (!outerBehaviour.available && tryCount < 2 * (maxTryCount + 1))
        {
            rand = Random.Range(0f, 360f);
            // Rotating right by 0 to 360 degrees around z gives a unit vector in the XY plane.
            randDirection = Quaternion.Euler(0, 0, rand) * Vector3.right;
            
            if (tryCount > maxTryCount)
            {
                elseCaseCollector.CheckBehaviour(stateData, outerBehaviour, randDirection);
            }
            else
            {
                dataCollector.CheckBehaviour(stateData, outerBehaviour, randDirection);
            }
            tryCount++;
        }
    }
}
