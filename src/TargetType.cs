/// <summary>
/// Two target kinds, Enemy or Build, with Enemy as the zero default.
/// </summary>
public enum TargetType
{
    Enemy,
    Build
}
