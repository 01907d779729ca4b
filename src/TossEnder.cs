/// <summary>
/// What ends a toss: the distance covered, or the time elapsed.
/// </summary>
public enum TossEnder
{
    ByDistance,
    ByTime
}
