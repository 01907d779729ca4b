/// <summary>
/// Behaviour states for AI; BuildMatch starts Game's default AI behaviour in Idle.
/// </summary>
public enum AIState
{
    None,
    Idle,
    SearchingEnemy,
    ChasingTheEnemy,
    Attacking,
    AttackingAndChasingTheEnemy,
    Defensing,
    RunningAway,
    FarmingPiece,
    GoingDrop,
    GettingAwayFromCorner
}
