/// <summary>
/// Lock kinds, from Unbreakable to locks that break on actions, special states, animation end or
/// priority.
/// </summary>
public enum LockType
{
    Unbreakable,
    UnbreakableUntil_Action,
    UnbreakableUntil_Action_Or_SpecialState,
    UnbreakableUntil_Action_Or_SpecialState_And_HigherPriority,
    UnbreakableUntil_CharacterAttackAnimationEnd,
    BreakForSpecialStates,
    BreakIfPriorityHigher
}
