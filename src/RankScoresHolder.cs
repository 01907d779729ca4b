/*
 * Keeps a running history of ranked matches in a RankTeamScores asset. OnNewSeason resets it to
 * one entry per player, and OnMatchEnd appends each player's rank and score to that player's
 * entry, then raises EOnNewScoreAdded. Entries are found by name, so OnNewSeason has to run before
 * any match is recorded.
 */
using IOUtils;
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// matchRanks and matchScores grow together, so index k of each describes the same match.
/// </summary>
[System.Serializable]
public class RankPlayerScore 
{
    public StringVariable playerName;
    public List<int> matchRanks;
    public List<float> matchScores;
    public RankPlayerScore(StringVariable playerName)
    {
        this.playerName = playerName;
        matchRanks = new List<int>();
        matchScores = new List<float>();
    }
}
/// <summary>
/// Asset pairing a league and tier with the player types used at that rank.
/// </summary>
[CreateAssetMenu(menuName ="IOUtils/Data/RankPlayerTypesData")]
public class RankPlayerTypesData : ScriptableObject
{
    public List<LeaguePlayerTypes> leaguePlayerTypes;
}
[CreateAssetMenu(menuName ="IOUtils/Data/RankTeamScores")]
public class RankTeamScores : ScriptableObject
{
    public List<RankPlayerScore> playerScores;

}
public class RankScoresHolder : MonoBehaviour
{
    public delegate void DOnNewScoreAdded();
    public event DOnNewScoreAdded EOnNewScoreAdded;

    public RankTeamScores rankTeamScores;
    /// <summary>
    /// Holds the list index that FindPlayerRank found for the score being recorded.
    /// </summary>
    int currentPlayerRank;

    /// <summary>
    /// Begins the history afresh with one entry for each player of the new season's teams.
    /// </summary>
    public void OnNewSeason(PlayerTypes playerTypes)
    {
        rankTeamScores.playerScores.Clear();
        for(int i = 0; i < playerTypes.teams.Count; i++)
        {
            for(int j = 0; j < playerTypes.teams[i].players.Count; j++)
            {
                rankTeamScores.playerScores.Add(new RankPlayerScore(playerTypes.teams[i].players[j].mobName));
            }
        }
    }
    public void OnMatchEnd(List<Score> playerScores)
    {
        for(int i = 0; i < playerScores.Count; i++)
        {
            currentPlayerRank = FindPlayerRank(playerScores[i].playerName);
            rankTeamScores.playerScores[currentPlayerRank].matchRanks.Add(playerScores[i].rank);
            rankTeamScores.playerScores[currentPlayerRank].matchScores.Add(playerScores[i].score);
        }
        // Raised once per match, not once per player; its subscriber saves the history.
        EOnNewScoreAdded();
    }
    /// <summary>
    /// Linear search comparing each entry's StringVariable value with the given name; the first
    /// match wins.
    /// </summary>
    private int FindPlayerRank(string playerName)
    {
        for(int i = 0; i < rankTeamScores.playerScores.Count; i++)
        {
            if(rankTeamScores.playerScores[i].playerName.value == playerName)
            {
                return i;
            }
        }
        // Returning -1 makes the indexing in OnMatchEnd throw ArgumentOutOfRangeException.
        Debug.Log("<color=red>ERROR: RankScoresHolder.FindPlayerRank() - Player Couldn't Find</color>");
        return -1;
    }
}
