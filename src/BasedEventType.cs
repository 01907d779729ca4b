/// <summary>
/// Four event kinds, from OnTakeDamage to OnHealthLowThan, numbered zero to three.
/// </summary>
public enum BasedEventType
{
    OnTakeDamage,
    OnKill,
    OnRespawn,
    OnHealthLowThan
}
