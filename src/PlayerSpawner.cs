/*
 * Spawner asset that creates a mode's players team by team and wave by wave. SetSpawnArea must
 * supply the spawn packs for each team before SpawnPlayers runs. SpawnPlayers builds a flat player
 * list for each team and that team's spawn sets, and ActivateSet later activates one wave across
 * all teams. A random position comes from a weighted pick of a spawn place, then a uniform point
 * inside that place's scale. Because this is a ScriptableObject, its lists live on the asset and
 * are replaced on each SpawnPlayers call.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/GameModeUtils/PlayerSpawner")]
public class PlayerSpawner : ScriptableObject
{
    public PlayerTypes playerTypes;

    /// <summary>
    /// takımlar için 1. spawnsetinde(waveinde) arkadaki için kaç tane 1. takım için en çok 2,3 değerleri olmalı
    /// ki arada bosluk kalmasın
    /// </summary>
    [Tooltip("Spawn eventi gerçekleştiğinde 0dan başlayarak indexteki int sayı kadar playerTypes'taki bulunan oyuncuları spawnlar")]
    public TeamsSpawnSetCounts_Serializable tssc;

    [HideInInspector]
    public List<SpawnPack> spawnAreas;

    [HideInInspector]
    public Transform modePosition;

    [HideInInspector]
    public List<List<Player>> players;

    [HideInInspector]
    public Teams teams;

    [Tooltip("Bazı playerlar haritada belli bir pozisyonda oyuna başlaması gerekir bu tür playerların bulunma durumu")]
    public bool containsNonRandomPlayers;
    public NonRandomPlayers nonRandomPlayers;

    [Tooltip("Bazı oyun modlarında oyuncular belli bir cana göre spawnlanır. Canı biten spawnlanamaz")]
    public bool playersHasLife;
    public TeamPlayerLifes teamPlayerLifes;

    /// <summary>
    /// Working fields shared by the spawn methods; each call overwrites them, so they hold only the
    /// last player, object or area handled.
    /// </summary>
    private Player player;
    private List<Player> team;
    private TeamSpawnSet teamSpawnSet;
    private List<Player> spawnSetPlayers;

    private Transform playerParent;
    protected float x;
    protected float y;
    protected Transform areaTransform;

    GameObject go;

    Player nPlayer;

    float rand;

    public void SetSpawnArea(List<SpawnPack> spawnAreas, GameObject modePosition)
    {
        this.modePosition = modePosition.transform;
        this.spawnAreas = spawnAreas;
    }

    /// <summary>
    /// For team i and wave j, the fixed-position players of that wave are created first, then
    /// spawnSetCounts[j] random ones from the team's playerObje. For example, counts [2, 3] give
    /// waves of 2 and 3 players plus any fixed ones, all added to the same team list.
    /// </summary>
    public void SpawnPlayers(Transform playerParent)
    {
        teams = new Teams();
        players = new List<List<Player>>();

        this.playerParent = playerParent;
        for (int i = 0; i < tssc.teamsSpawnSetCounts.Count; i++)
        {
            team = new List<Player>();

            teamSpawnSet = new TeamSpawnSet();

            for (int j = 0; j < tssc.teamsSpawnSetCounts[i].spawnSetCounts.Count; j++)
            {

                spawnSetPlayers = new List<Player>();

                // Fixed-position players are read only for waves that have an entry in the team's
                // non-random list.
                if (containsNonRandomPlayers && j < nonRandomPlayers.teamsNonRandoms[i].teamNonRandomSpawnSets.Count)
                {
                    if (nonRandomPlayers.teamsNonRandoms[i] != null && nonRandomPlayers.teamsNonRandoms[i].teamNonRandomSpawnSets[j] != null)
                    {
                        for (int k = 0; k < nonRandomPlayers.teamsNonRandoms[i].teamNonRandomSpawnSets[j].nonRandomSpawnSetPlayers.Count; k++)
                        {
                            player = SpawnPlayer(nonRandomPlayers.teamsNonRandoms[i].teamNonRandomSpawnSets[j].nonRandomSpawnSetPlayers[k].obje,
                                                nonRandomPlayers.teamsNonRandoms[i].teamNonRandomSpawnSets[j].nonRandomSpawnSetPlayers[k].position,
                                                nonRandomPlayers.teamsNonRandoms[i].teamNonRandomSpawnSets[j].nonRandomSpawnSetPlayers[k].rotation);

                            player.teamNo = i;

                            if (playersHasLife)
                            {
                                // When lives are enabled, each player starts with its team's life
                                // count.
                                player.remainLife = teamPlayerLifes.teamLifes[i];
                            }

                            team.Add(player);

                            spawnSetPlayers.Add(player);
                        }
                    }
                }
                for (int k = 0; k < tssc.teamsSpawnSetCounts[i].spawnSetCounts[j]; k++)
                {
                    player = SpawnPlayer(i, tssc.teamsSpawnSetCounts[i].playerObje);

                    player.teamNo = i;

                    if (playersHasLife)
                    {
                        player.remainLife = teamPlayerLifes.teamLifes[i];
                    }

                    team.Add(player);

                    spawnSetPlayers.Add(player);
                }

                // The wave number stored here is the index j, which is what ActivateSet looks up
                // later.
                teamSpawnSet.spawnSets.Add(new SpawnSet(j, spawnSetPlayers));
            }

            teams.teams.Add(teamSpawnSet);
            players.Add(team);
        }
    }

    /// <summary>
    /// Moves an existing player to a new random point in its team's area without creating an
    /// object.
    /// </summary>
    public void SpawnPlayer(Player player)
    {
        areaTransform = GetAreaTransform(player.teamNo);

        // The place's scale is taken as its full size: a place at x 4 with scale 6 gives x between
        // -3+4 and 3+4, that is 1 to 7.
        x = Random.Range(-areaTransform.localScale.x / 2 + areaTransform.position.x, areaTransform.localScale.x / 2 + areaTransform.position.x);
        y = Random.Range(-areaTransform.localScale.y / 2 + areaTransform.position.y, areaTransform.localScale.y / 2 + areaTransform.position.y);
        player.transform.SetPositionAndRotation(new Vector3(x, y, 0), Quaternion.identity);
    }

    public Player SpawnPlayer(int teamNo, GameObject obje)
    {
        areaTransform = GetAreaTransform(teamNo);
        x = Random.Range(-areaTransform.localScale.x / 2 + areaTransform.position.x, areaTransform.localScale.x / 2 + areaTransform.position.x);
        y = Random.Range(-areaTransform.localScale.y / 2 + areaTransform.position.y, areaTransform.localScale.y / 2 + areaTransform.position.y);
        go = Instantiate(obje, new Vector3(x, y, 0), Quaternion.identity);

        go.transform.SetParent(playerParent);
        return go.GetComponent<Player>();
    }

    public Player SpawnPlayer(GameObject obje, Vector3 position, float rotation)
    {
        // Fixed positions are offsets from playerParent, and the rotation turns only the player's
        // body around z.
        go = Instantiate(obje, playerParent.position + position, Quaternion.identity);
        go.transform.SetParent(playerParent);

        nPlayer = go.GetComponent<Player>();
        nPlayer.body.rotation = Quaternion.Euler(0, 0, rotation);

        return nPlayer;
    }

    /// <summary>
    /// spawnRate values act as running totals: a random number below the last rate selects the
    /// first place whose rate is above it. With rates 2, 5 and 10, a draw of 3.7 picks the second
    /// place, so the three places win with odds of 2, 3 and 5 out of 10.
    /// </summary>
    public Transform GetAreaTransform(int teamNo)
    {
        rand = Random.Range(0, spawnAreas[teamNo].spawnPlaces[spawnAreas[teamNo].spawnPlaces.Count-1].spawnRate);
        for (int i = 0; i < spawnAreas[teamNo].spawnPlaces.Count; i++)
        {
            if (rand < spawnAreas[teamNo].spawnPlaces[i].spawnRate)
            {
                return spawnAreas[teamNo].spawnPlaces[i].place.transform;
            }
        }

        Debug.Log("ERROR: EnviorementSetter.GetareaTransform()");
        return null;
    }

    public void ActivateSet(int setNo)
    {
        for (int i = 0; i < teams.teams.Count; i++)
        {
            // Teams with no wave at index setNo are skipped.
            if(teams.teams[i].spawnSets.Count <= setNo)
            {
                continue;
            }

            for (int j = 0; j < teams.teams[i].spawnSets[setNo].players.Count; j++)
            {
                teams.teams[i].spawnSets[setNo].players[j].FirstActivate();
            }
        }
    }

    public void DisablePlayers()
    {
        for (int i = 0; i < players.Count; i++)
        {
            for (int j = 0; j < players[i].Count; j++)
            {
                players[i][j].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Destroys every spawned object and empties both levels of the player lists.
    /// </summary>
    public void DespawnPlayers()
    {
        for (int i = 0; i < players.Count; i++)
        {
            for (int j = 0; j < players[i].Count; j++)
            {
                Destroy(players[i][j].gameObject);
            }

            players[i].Clear();
        }
        players.Clear();
    }

    public void OnGameStart()
    {
        for (int i = 0; i < players.Count; i++)
        {
            for (int j = 0; j < players[i].Count; j++)
            {
                players[i][j].GameStarted();
            }
        }
    }
}
