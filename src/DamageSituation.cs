/// <summary>
/// Three damage cases, from AffectNone to takeRemainFromReflected, numbered zero to two.
/// </summary>
public enum DamageSituation
{
    AffectNone,
    dontTakeDamage,
    takeRemainFromReflected
}
