using IOUtils;

using UnityEngine;


/// <summary>
/// Loads and saves the ranked history: each player's name with its match ranks and scores.
/// </summary>
public class RankScoresIO : MonoBehaviour
{
    public string scoresPath;
    public RankTeamScores rankTeamScores;
    public HashData_RankScores scoresData;

    /// <summary>
    /// The saved entries replace the asset's, in the order they were saved.
    /// </summary>
    public void OnLoadScoresData()
    {
        scoresData = (HashData_RankScores)FileIO.ReadData(scoresPath);
        rankTeamScores.playerScores.Clear();
        for (int i = 0; i < scoresData.playerNames.Count; i++)
        {
            rankTeamScores.playerScores.Add(new RankPlayerScore((StringVariable)scoresData.playerNames[i]));
            rankTeamScores.playerScores[i].matchRanks = scoresData.matchRanks[i];
            rankTeamScores.playerScores[i].matchScores = scoresData.matchScores[i];
        }
    }
    public void OnSaveScoresData()
    {
        scoresData = new HashData_RankScores();
        for (int i = 0; i < rankTeamScores.playerScores.Count; i++)
        {
            scoresData.playerNames.Add(rankTeamScores.playerScores[i].playerName.value);
            scoresData.matchRanks.Add(rankTeamScores.playerScores[i].matchRanks);
            scoresData.matchScores.Add(rankTeamScores.playerScores[i].matchScores);
        }

        FileIO.WriteData(scoresPath, scoresData);
    }
}
