/// <summary>
/// How a skill is used; the Slash skill is set to CreateObjeInTarget.
/// </summary>
public enum SkillUsageType
{
    SelfUsage,
    CreateObjeInTarget,
    BothCreateObjeAndSelf,
    BothEventRaiserAndSelf
}
