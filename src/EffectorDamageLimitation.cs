/// <summary>
/// Has one member, Limited, which is also this type's zero default.
/// </summary>
public enum EffectorDamageLimitation
{
    Limited
}
