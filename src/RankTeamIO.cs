/*
 * Persists the season's team names. SaveRankTeamsData runs on each new season and writes the first
 * player's name of every team; LoadRankTeamsData finds the player types for the current rank and
 * writes those names back.
 */
using IOUtils;

using UnityEngine;

public class RankTeamIO : MonoBehaviour
{
    [ReadOnly]
    public PlayerTypes currentSeasonTeams;
    public string namesPath;
    public HashData_String namesData;
    public RankPlayerTypesData leaguePlayerTypesData;
    public PlayerRankSetter playerRankSetter;
    public RankTeamCreator rankTeamCreator;

    void Awake()
    {
        // Subscribing in Awake means any season started afterwards is saved automatically.
        rankTeamCreator.EOnNewSeason += SaveRankTeamsData;
    }
    public void LoadRankTeamsData()
    {
        SetHashData();
        // Uses the same league-and-tier lookup as RankTeamCreator; with no match,
        // currentSeasonTeams is left unchanged.
        for(int i = 0; i < leaguePlayerTypesData.leaguePlayerTypes.Count; i++)
        {
            if(playerRankSetter.playerRankData.league == leaguePlayerTypesData.leaguePlayerTypes[i].rank.league && playerRankSetter.playerRankData.tier == leaguePlayerTypesData.leaguePlayerTypes[i].rank.tier)
            {
                currentSeasonTeams = leaguePlayerTypesData.leaguePlayerTypes[i].playerTypes;
                break;
            }
        }

        for (int i = 0; i < currentSeasonTeams.teams.Count; i++)
        {
            // Name i goes to team i's first player, so the saved list needs at least one name per
            // team.
            currentSeasonTeams.teams[i].players[0].mobName = (StringVariable)namesData.data[i];
        }

    }
    void SetHashData()
    {
        namesData = (HashData_String)IOUtils.FileIO.ReadData(namesPath);
    }
    public void SaveRankTeamsData(PlayerTypes playerTypes)
    {
        currentSeasonTeams = playerTypes;
        namesData = new HashData_String();
        // Only players[0] of each team is stored, in team order, which matches how
        // LoadRankTeamsData reads the names back.
        for (int i = 0; i < currentSeasonTeams.teams.Count; i++)
        {
            namesData.data.Add(currentSeasonTeams.teams[i].players[0].mobName.value);
        }

        FileIO.WriteData(namesPath, namesData);
    }

}
