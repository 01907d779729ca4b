using System;
using System.Collections.Generic;

/// <summary>
/// A stored list of type and name pairs: the shop's items by id, or the owned skins by name.
/// </summary>
[Serializable]
public class HashData
{
    public List<TypeAndName> typeAndNames;

    /// <summary>
    /// Starts with an empty list so the storer can add to it at once.
    /// </summary>
    public HashData()
    {
        typeAndNames = new List<TypeAndName>();
    }
}

[Serializable]
public class TypeAndName
{
    public string type;
    public string name;

    public TypeAndName(string type, string name)
    {
        this.type = type;
        this.name = name;
    }
}

/// <summary>
/// Serializable wrappers for plain float, int and string lists.
/// </summary>
[Serializable]
public class HashData_Float
{
    public List<float> data;

    public HashData_Float()
    {
        data = new List<float>();
    }
}

[Serializable]
public class HashData_Int
{
    public List<int> data;

    public HashData_Int()
    {
        data = new List<int>();
    }
}

/// <summary>
/// Stored ranked history: entry i of each list belongs to the same player.
/// </summary>
[Serializable]
public class HashData_RankScores
{
    public List<string> playerNames;
    public List<List<int>> matchRanks;
    public List<List<float>> matchScores;

    public HashData_RankScores()
    {
        playerNames = new List<string>();
        matchRanks = new List<List<int>>();
        matchScores = new List<List<float>>();
    }
}

[Serializable]
public class HashData_String
{
    public List<string> data;

    public HashData_String()
    {
        data = new List<string>();
    }
}
