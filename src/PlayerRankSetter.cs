/*
 * Keeps the player's league and tier, loads and saves them through FileIO at rankPath, and moves
 * the rank up or down one tier at a time. Tiers run 3 to 1 inside a league, with 1 the highest,
 * and rankChanged is raised only when the league changes.
 */
using System;

using IOUtils;

using UnityEngine;

[System.Serializable]
public class LeaguePlayerTypes 
{
    public PlayerRankData rank;
    public PlayerTypes playerTypes;
}
[System.Serializable]
public class PlayerRankData
{
    public League league;
    public int tier;

}
public class PlayerRankSetter : MonoBehaviour
{
    public PlayerRankData playerRankData;
    public string rankPath;
    public GameEvent rankChanged;
    public void LoadPlayerRank()
    {
        playerRankData = (PlayerRankData)FileIO.ReadData(rankPath);
    }
    public void SavePlayerRank()
    {
        FileIO.WriteData(rankPath, playerRankData);
    }
    public void IncreaseRank()
    {
        // Example: tier 1 drops to 0, so the league moves one enum step up and restarts at tier 3;
        // in Diamond the tier is held at 1 instead.
        playerRankData.tier--;
        if(playerRankData.tier == 0)
        {
            if(playerRankData.league != League.Diamond)
            {
                playerRankData.league++;
                playerRankData.tier = 3;
                rankChanged.Raise();
            }
            else
            {
                playerRankData.tier = 1;
            }
        }
    }
    public void DecreaseRank()
    {
        // Mirrors IncreaseRank: tier 3 becomes 4, so the league steps down and restarts at tier 1;
        // in Bronze the tier stays at 3.
        playerRankData.tier++;
        if (playerRankData.tier == 4)
        {
            if (playerRankData.league != League.Bronze)
            {
                playerRankData.league--;
                playerRankData.tier = 1;
                rankChanged.Raise();                
            }
            else
            {
                playerRankData.tier = 3;
            }
        }
    }
}
