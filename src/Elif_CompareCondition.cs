/*
 * Adds a comparison kind and a whole-number threshold to a branch entry.
 */
using System;

[Serializable]
public class Elif_CompareCondition : Elif
{
    public CompareCondition condition;
    public int requiredCount;
}
