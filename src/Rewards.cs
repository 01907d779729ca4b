/*
 * Asset listing reward groups, each of them a list of Countable assets.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName ="IOUtils/Data/RewardsData")]
public class RewardsData : ScriptableObject
{
    public List<InnerRewardData> data;
}

[System.Serializable]
public class InnerRewardData
{
    public List<Countable> rewards;
}
