/*
 * Links an end situation to the rewards data given for it.
 */
using UnityEngine;
using System;

[Serializable]
public class RewardType
{
    public StringVariable endSituation;
    public RewardsData rewards;
}
