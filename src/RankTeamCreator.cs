/*
 * Starts a ranked season. It picks the player types configured for the current league and tier,
 * gives every player outside the first team a random unused nickname, and passes the result to
 * EOnNewSeason subscribers.
 */
using UnityEngine;

[System.Serializable]
public class RankTeamCreator : MonoBehaviour
{
    public delegate void DOnNewSeason(PlayerTypes playerTypes);
    public event DOnNewSeason EOnNewSeason;

    public PlayerRankSetter playerRankSetter;
    public RankPlayerTypesData leaguePlayerTypes;
    [ReadOnly]
    public PlayerTypes currentPlayerTypes;
    public NicknamesData rankNicknameData;
    public GameEvent newSeasonLoaded;

    int nameIndex;
    public void OnNewSeason()
    {

        // If no entry matches, currentPlayerTypes keeps whatever it held before.
        for(int i = 0; i < leaguePlayerTypes.leaguePlayerTypes.Count; i++)
        {
            if(leaguePlayerTypes.leaguePlayerTypes[i].rank.league == playerRankSetter.playerRankData.league && leaguePlayerTypes.leaguePlayerTypes[i].rank.tier == playerRankSetter.playerRankData.tier)
            {
                currentPlayerTypes = leaguePlayerTypes.leaguePlayerTypes[i].playerTypes;
                break;
            }
        }

        // Starting at 1 leaves the names in team 0 untouched.
        for(int i = 1; i < currentPlayerTypes.teams.Count; i++)
        {
            for(int j = 0; j < currentPlayerTypes.teams[i].players.Count; j++)
            {
                nameIndex = Random.Range(0, rankNicknameData.names.Count);
                currentPlayerTypes.teams[i].players[j].mobName = (StringVariable)rankNicknameData.names[nameIndex];
                // Removing the chosen name prevents repeats. The list must hold at least as many
                // names as there are players to rename, and an empty list makes the index access
                // throw.
                rankNicknameData.names.RemoveAt(nameIndex);
            }
        }

        // RankTeamIO subscribes here so that it can save the first-player names.
        EOnNewSeason(currentPlayerTypes);
    }
}
