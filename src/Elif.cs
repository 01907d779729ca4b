/*
 * A serialisable branch entry holding the logic to run when its condition is met.
 */
using System;

[Serializable]
public class Elif
{
    public AILogic dataCollector;
}
