/// <summary>
/// Which side an effector acts on; the Slash strike uses ForEnemies.
/// </summary>
public enum EffectorType
{
    ForEnemies,
    ForAllies
}
