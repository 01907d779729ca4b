/// <summary>
/// Conditions for a skill effect: None, hitting an enemy, or a kill.
/// </summary>
public enum SkillEffectCondition
{
    None,
    HitEnemyWithCurrentSkill,
    KillEnemy
}
