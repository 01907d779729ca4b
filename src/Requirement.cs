/*
 * Level and title a player must have to buy a shop item.
 */
using System;

[Serializable]
public class Requirement 
{
    public int levelRequirement;
    public Title titleRequirement;
}
