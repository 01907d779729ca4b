/// <summary>
/// An enum with no members; only its zero value is possible.
/// </summary>
public enum SkillType
{
}
