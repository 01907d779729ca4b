/*
 * Serializable list of countables that together make up one cost.
 */
using System.Collections.Generic;
using System;

[Serializable]
public class Cost 
{
    public List<Countable> countableCosts;
}
