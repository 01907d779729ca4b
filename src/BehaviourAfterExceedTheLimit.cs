/// <summary>
/// Two outcomes after a limit is exceeded: PasivateSkillObject or DisableRenderAnimator.
/// </summary>
public enum BehaviourAfterExceedTheLimit
{
    PasivateSkillObject,
    DisableRenderAnimator
}
