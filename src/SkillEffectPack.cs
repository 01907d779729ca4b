/*
 * Data asset that pairs a condition and the affected skill types with extra and increasing effect
 * packs and a cooldown reduction.
 */
using UnityEngine;

public class SkillEffectPack : ScriptableObject 
{
    public SkillEffectCondition condition;
    public SkillType effectedSkills;
    public EffectPack additionalEffects;
    public EffectPack increasingEffects;
    public float reduceCooldown;
}
