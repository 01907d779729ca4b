/*
 * Serializable record lists for (type, count) pairs and (type, level, score) triples. Each
 * parameterless constructor starts with an empty list, so a new instance can be appended to right
 * away.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class TypeAndCountData
{
    public List<TypeAndCount> typeAndCountData;

    public TypeAndCountData()
    {
        typeAndCountData = new List<TypeAndCount>();
    }
}

[Serializable]
public class TypeAndCount
{
    public string type;
    public int count;

    public TypeAndCount(string type, int count)
    {
        this.type = type;
        this.count = count;
    }
}

[Serializable]
public class HashAndTwoCountData
{
    /// <summary>
    /// Despite its name, this list holds HashAndTwoCount entries.
    /// </summary>
    public List<HashAndTwoCount> typeAndCountData;

    public HashAndTwoCountData()
    {
        typeAndCountData = new List<HashAndTwoCount>();
    }
}

[Serializable]
public class HashAndTwoCount
{
    [UnityEngine.SerializeField] public string type;
    [UnityEngine.SerializeField] public int level;
    [UnityEngine.SerializeField] public int score;

    public HashAndTwoCount(string type, int level, int score)
    {
        this.type = type;
        this.level = level;
        this.score = score;
    }
}
