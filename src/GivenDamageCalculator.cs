/*
 * Computes outgoing damage as skill damage times attack times attack rate. A random roll may then
 * make it critical, and the result is wrapped with a flag saying whether it was.
 */
using UnityEngine;
public class GivenDamageCalculator : MonoBehaviour
{
    public CriticChanceSetter criticChanceSetter;
    public CriticDamageSetter criticalDamageSetter;
    public AttackRateSetter attackRateSetter;
    public BaseAttackSetter attackSetter;
    private float rawDamage;
    private DamageType damage;
    float rand;
    public DamageType GetRawDamage(float skillDamage,int criticalImmune,float criticalDamageReduceRate)
    {
        rawDamage=skillDamage*attackSetter.attack;
        rawDamage*=attackRateSetter.attackRate;
        // A positive criticalImmune skips the roll, so the hit cannot be critical.
        if(criticalImmune<=0&&CriticalHit())
        {
            rawDamage=GetCritcalDamage(criticalDamageReduceRate);
            damage=new DamageType(rawDamage,true);
        }
        else
        {
            damage=new DamageType(rawDamage,false);
        }
        return damage;
    }
    public float GetAttack()
    {
        return attackSetter.attack*attackRateSetter.attackRate;
    }
    public bool CriticalHit()
    {
        rand=Random.Range(0f,1f);
        if(rand<criticChanceSetter.criticalChance)
        {
            return true;
        }
        return false;
    }
    public float GetCritcalDamage(float criticalDamageReduceRate)
    {
        // Reads rawDamage as set by GetRawDamage. For example, critical damage 2 with reduce rate
        // 0.5 multiplies by 1.5; if the reduction reaches the multiplier, raw damage is kept.
        if(criticalDamageSetter.criticalDamage-criticalDamageReduceRate>0)
        return rawDamage*(criticalDamageSetter.criticalDamage-criticalDamageReduceRate);
        return rawDamage;
    }
}
