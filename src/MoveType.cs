/// <summary>
/// Two ways to move: along a direction, or toward a position.
/// </summary>
public enum MoveType
{
    MoveByDirection,
    MoveByPosition
}
