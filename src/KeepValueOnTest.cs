/*
 * Field marker attribute with no data; it is inherited and allowed only once per field.
 */
using System;

[System.AttributeUsage(System.AttributeTargets.Field, Inherited = true,
AllowMultiple = false)]
public class KeepValueOnTest : Attribute
{
    public KeepValueOnTest()
    {
    }
}
