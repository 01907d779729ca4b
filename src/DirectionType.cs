/// <summary>
/// Two ways to choose a direction: Random, or a Specific one.
/// </summary>
public enum DirectionType
{
    Random,
    Specific
}
