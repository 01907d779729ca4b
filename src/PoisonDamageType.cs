/// <summary>
/// Declares no members; a variable of this type holds only zero.
/// </summary>
public enum PoisonDamageType
{
}
