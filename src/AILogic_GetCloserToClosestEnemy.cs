using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/AI/Logics/Behaviours/GetCloserToClosestEnemy")]
public class AILogic_GetCloserToClosestEnemy : AILogic
{
    public override void CheckBehaviour(StateData stateData, AIBehaviour behaviour)
    {

    }
}
