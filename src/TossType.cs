/// <summary>
/// Ten toss directions, set relative to the skill's center or the player's facing.
/// </summary>
public enum TossType
{
    OutOfCenter,
    OppositeToCenter,
    OppositeToCenterOnlyX,
    OppositeToCenterOnlyY,
    SkillCenterOnlyX,
    SkillCenterOnlyY,
    PlayerDirection,
    PlayerOppositeDirection,
    PlayerRigthDirection,
    PlayerLeftDirection
}
