/// <summary>
/// Where a skill's object is placed; the Slash skill uses Free.
/// </summary>
public enum SkillLocator
{
    ByPlayerPosition,
    ByPlayerPositionAndRotation,
    ByPlayerPositionAndRotationContinious,
    ByPlayerHand,
    Free
}
