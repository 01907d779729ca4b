/// <summary>
/// What a skill does when its player dies: Continue or DestroyObject.
/// </summary>
public enum SkillBehaviourWhenPlayerDie
{
    Continue,
    DestroyObject
}
