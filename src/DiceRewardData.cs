/*
 * Serializable reward entries for a dice set. occurChance weights which rewards DiceListCreator
 * offers, and gainChance weights which offered reward DiceSetter awards. A DiceRewardData asset
 * names the set and lists its countables and skins.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DiceItem
{
    public float occurChance;
    public float gainChance;
}

[System.Serializable]
public class DiceItem_Countable : DiceItem
{
    public Countable countable;
}

[System.Serializable]
public class DiceItem_Skin : DiceItem
{
    public Skin skin;
}

[CreateAssetMenu(menuName = "IOUtils/Data/DiceRewardData")]
public class DiceRewardData : ScriptableObject
{
    public StringVariable diceName;
    public List<DiceItem_Countable> countables;
    public List<DiceItem_Skin> skins;
}
