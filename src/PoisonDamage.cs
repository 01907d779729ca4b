/*
 * Serializable record of a poison damage type, constant and percent amounts, and a timeForNext
 * value.
 */
using UnityEngine;

[System.Serializable]
public class PoisonDamage
{
    public PoisonDamageType damageType;
    public float constant;
    public float percent;
    public float timeForNext;
}
