/// <summary>
/// Four poison kinds: Poison, Bleeding, Burning and Freezing, numbered zero to three.
/// </summary>
public enum PoisonType
{
    Poison,
    Bleeding,
    Burning,
    Freezing
}
