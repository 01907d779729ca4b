/*
 * Extends the whole-number comparison entry with a TargetType setting.
 */
using System;

[Serializable]
public class Elif_CompareCondition_TargetType : Elif_CompareCondition
{
    public TargetType targetType;
}
