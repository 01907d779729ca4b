using IOUtils;

using UnityEngine;


/// <summary>
/// Holds the path and asset used to load and save the score data.
/// </summary>
public class RankScoresIO : MonoBehaviour
{
    public string scoresPath;
    public RankTeamScores rankTeamScores;

    public void OnLoadScoresData()
    {
    }
    public void OnSaveScoresData()
    {
    }
}
