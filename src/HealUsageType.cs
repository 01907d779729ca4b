/// <summary>
/// Two heal usage modes: a single instantHeal, or an ongoing healthRegen.
/// </summary>
public enum HealUsageType
{
    instantHeal,
    healthRegen
}
