/// <summary>
/// Has no members, so a variable of it can only be zero.
/// </summary>
public enum WeaponAttackType
{
}
