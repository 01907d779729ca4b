/// <summary>
/// Three position kinds, Default, World and Wall, with Default as zero.
/// </summary>
public enum PositionType
{
    Default,
    World,
    Wall
}
