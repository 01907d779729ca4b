/// <summary>
/// Two ways to give a way: a Direction, or a Point to reach.
/// </summary>
public enum WayType
{
    Direction,
    Point
}
