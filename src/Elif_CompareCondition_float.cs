/*
 * A branch entry with a fractional threshold; it derives from Elif directly, so it declares its
 * own condition.
 */
using System;
[Serializable]
public class Elif_CompareCondition_float : Elif
{
    public CompareCondition condition;
    public float requiredCount;
}
