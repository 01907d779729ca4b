/*
 * Keeps one Score per player of the chasing teams and updates it from player events and kill
 * callbacks. The spawn, piece-collected and lode-destroyed events are subscribed in
 * InitializeScores. While gameStarted is set, the list is re-sorted and the on-screen table
 * redrawn twice a second. SetScoreTable and then InitializeScoreTable must run before GameStarted,
 * because refreshes write into the RankText rows built there. At the end, SetRewards and
 * SetRewardTable feed GameEndedWithSituation, which fills the reward table for the matching end
 * situation. GivePlayerRewards then pays the camera-focused player the rewards for their current
 * list position.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using System.Linq;
using IOUtils;

public class ScoreSetter : MonoBehaviour
{
    public InventorySetter inventorySetter;
    public BoosterManager boosterManager;
    [ReadOnly]
    public ScoreTable activeTable;
    [ReadOnly]
    public GameObject activeRewardTable;
    [ReadOnly]
    public List<RankText> ranks;
    public Color normalScoreColor;
    public Color playerScoreColor;
    public List<Score> scores;
    [ReadOnly]
    public Player cameraFocus;
    public IntVariable pieceScore;
    public IntVariable killScore;
    public IntVariable lodeScore;
    public RankScoresHolder rankScoresHolder;
    [ReadOnly]
    public TextMeshProUGUI[] rewardTexts;
    [ReadOnly]
    public List<RewardType> rewardData;
    [ReadOnly]
    public RewardsData gainedRewards;

    [Header("Fields")]
    public StringVariable rankField;
    public StringVariable nameField;
    public StringVariable killField;
    public StringVariable scoreField;
    public StringVariable aliveTimeField;
    public StringVariable damageField;
    public StringVariable aliveField;
    public StringVariable totalKillField;
    public StringVariable remainLife;

    /// <summary>
    /// Seconds since the last table refresh; it only grows while gameStarted is set.
    /// </summary>
    private float updateTimer;
    private TextMeshProUGUI[] texts;
    private RankText rt;
    private Color color;

    /// <summary>
    /// These working values are set at the start of the method that uses them, and none carries
    /// meaning between calls.
    /// </summary>
    private int focusScoreIndex;
    private Score playerScore;
    private Score pieceCollectorPlayerScore;
    private Player killer;
    private Player died;
    private Score killerPlayerScore;
    private int respawnIndex;

    [Header("Compare Types")]
    public StringVariable expType;
    /// <summary>
    /// Zero-based position of cameraFocus in scores, or -1, as taken by the last reward call.
    /// </summary>
    private int humanRank;
    private int rewardCoef;
    public bool gameStarted;

    /// <summary>
    /// Builds a fresh scores list: teams in chasingTeams order, then players in team order. It also
    /// subscribes this component to each player's spawn, piece and lode events.
    /// </summary>
    public void InitializeScores(List<List<Player>> players, int[] chasingTeams, TeamPlayerLifes playerLifes)
    {
        scores = new List<Score>();
        for (var i = 0; i < chasingTeams.Length; i++)
        {
            // chasingTeams[i] is the team's index in players and in teamLifes.
            for (var j = 0; j < players[chasingTeams[i]].Count; j++)
            {
                // A null playerLifes, or a team index past the end of teamLifes, gives a Score
                // without a per-team life count.
                if (playerLifes != null && chasingTeams[i] < playerLifes.teamLifes.Length) 
                {
                    scores.Add(new Score(players[chasingTeams[i]][j], playerLifes.teamLifes[chasingTeams[i]]));
                }
                else
                {
                    scores.Add(new Score(players[chasingTeams[i]][j]));
                }
                players[chasingTeams[i]][j].EOnSpawn += OnPlayerRespawn;
                players[chasingTeams[i]][j].EOnPieceCollected += PieceCollected;
                players[chasingTeams[i]][j].EOnLodeDestroyed += OnLodeDestroyed;
            }
        }
    }

    public void SetScoreTable(ScoreTable scoreTable)
    {
        activeTable = scoreTable;
    }

    public void SetRewardTable(GameObject rewardTable)
    {
        activeRewardTable = rewardTable;
    }

    /// <summary>
    /// Uses the first rewardData entry whose endSituation equals the given one. With no match, the
    /// reward table and gainedRewards stay as they were.
    /// </summary>
    public void GameEndedWithSituation(StringVariable endSituation)
    {
        for (var i = 0; i < rewardData.Count; i++)
        {
            if (rewardData[i].endSituation == endSituation)
            {
                SetRewardData(rewardData[i].rewards);
                break;
            }
        }
    }

    /// <summary>
    /// Each score is named as its team's entry in the ranked history: the season's teams are of one
    /// player each, in the history's order, so a human renamed since keeps its entry.
    /// </summary>
    public void OnRankGameEnd()
    {
        for (var i = 0; i < scores.Count; i++)
        {
            scores[i].playerName = rankScoresHolder.rankTeamScores.playerScores[scores[i].player.teamNo].playerName.value;
        }
        // The holder receives the list in its current sort order, after every name has been
        // replaced.
        rankScoresHolder.OnMatchEnd(scores);
    }

    public void SetRewards(List<RewardType> rewardData)
    {
        this.rewardData = rewardData;
    }

    public void SetRewardData(RewardsData reward)
    {
        gainedRewards = reward;
        rewardTexts = this.activeRewardTable.GetComponentsInChildren<TextMeshProUGUI>();
        // Taken from the order the last ScoreUpdator run left in scores. A value of -1 means the
        // focus has no score, and it falls through to the normal next-rank text.
        humanRank = GetHumanRank();
        // Text 0 is never written; text i shows the rewards of rank i, from reward.data[i - 1],
        // and the loop stops once i passes reward.data.Count. Example with 7 texts and 10 reward
        // rows: texts 1 to 5 show ranks 1 to 5. For text 6, humanRank 8 shows data[8], humanRank 2
        // shows data[5], and humanRank 12 empties it.
        for (var i = 1; i < rewardTexts.Length; i++)
        {
            if (i > reward.data.Count)
            {
                break;
            }
            // The last text shows the human's own row when their zero-based rank is 5 or more,
            // empty when that rank has no reward; otherwise it shows the next rank in order.
            if (i == rewardTexts.Length - 1)
            {
                if (humanRank >= reward.data.Count)
                {
                    rewardTexts[i].text = string.Empty;
                }
                else if (humanRank >= 5)
                {
                    SetRankReward(reward.data[humanRank], i);
                }
                else
                {
                    SetRankReward(reward.data[i - 1], i);
                }
            }
            else
            {
                SetRankReward(reward.data[i - 1], i);
            }
        }
    }

    /// <summary>
    /// Writes each reward as "count type": the first replaces the text and each later one goes on a
    /// new line. An empty rewards list leaves both the text and its color unchanged.
    /// </summary>
    private void SetRankReward(InnerRewardData innerRewardData, int i)
    {
        for (var j = 0; j < innerRewardData.rewards.Count; j++)
        {
            if (j == 0)
            {
                rewardTexts[i].text = innerRewardData.rewards[j].count + " " + innerRewardData.rewards[j].collectableType;
            }
            if (j != 0)
            {
                rewardTexts[i].text += "\n";
                rewardTexts[i].text += innerRewardData.rewards[j].count + " " + innerRewardData.rewards[j].collectableType;
            }
            rewardTexts[i].color = Color.yellow;
        }
    }

    private void Update()
    {
        if (gameStarted)
        {
            updateTimer += Time.deltaTime;
            // Fires once the accumulated time exceeds 0.5 s, then restarts from zero and drops the
            // overshoot, so with 0.2 s frames it runs on every third frame.
            if (updateTimer > 0.5f)
            {
                ScoreUpdator();
                updateTimer = 0f;

            }
        }
    }

    public void InitializeScoreTable()
    {
        // The first activeFields.Count texts are skipped. Each following block of that many texts
        // becomes one RankText, with its texts handed out in activeFields order to the matching
        // setters. Example: the fields rank, name and score with 21 texts give six rows, from
        // texts 3-5 up to texts 18-20.
        ranks = new List<RankText>();
        texts = activeTable.GetComponentsInChildren<TextMeshProUGUI>();
        var textCreater = activeTable.activeFields.Count;
        while (textCreater < texts.Length)
        {
            rt = new RankText();
            // offset advances only when a field matches a known column, so the block's texts are
            // consumed in field order.
            var offset = textCreater;
            for (int i = 0; i < activeTable.activeFields.Count; i++)
            {
                if (activeTable.activeFields[i] == rankField)
                {
                    rt.SetRank(texts[offset++]);
                }
                else if (activeTable.activeFields[i] == nameField)
                {
                    rt.SetName(texts[offset++]);
                }
                else if (activeTable.activeFields[i] == killField)
                {
                    rt.SetKill(texts[offset++]);
                }
                else if (activeTable.activeFields[i] == scoreField)
                {
                    rt.SetScorePoint(texts[offset++]);
                }
                else if (activeTable.activeFields[i] == aliveTimeField)
                {
                    rt.SetAliveTime(texts[offset++]);
                }
                else if (activeTable.activeFields[i] == damageField)
                {
                    rt.SetDamage(texts[offset++]);
                }
                else if (activeTable.activeFields[i] == aliveField)
                {
                    rt.SetAlive(texts[offset++]);
                }
                else if (activeTable.activeFields[i] == totalKillField)
                {
                    rt.SetTotalKill(texts[offset++]);
                }
                else if (activeTable.activeFields[i] == remainLife)
                {
                    rt.SetRemainLife(texts[offset++]);
                }
            }
            ranks.Add(rt);
            textCreater += activeTable.activeFields.Count;
        }
    }

    private void ScoreUpdator()
    {
        // Runs first so that the alive-time bonus is added before sorting.
        UpdateAliveTimes();
        bool hasBeenSet = false;
        // An orderByCondition that matches none of these keeps the previous order.
        // OrderByDescending is stable, so ties keep their last order.
        if (activeTable.orderByCondition == scoreField)
        {
            scores = scores.OrderByDescending(i => i.score).ToList();
        }
        else if (activeTable.orderByCondition == killField)
        {
            scores = scores.OrderByDescending(i => i.kill).ToList();
        }
        else if (activeTable.orderByCondition == aliveTimeField)
        {
            scores = scores.OrderByDescending(i => i.aliveTime).ToList();
        }
        else if (activeTable.orderByCondition == damageField)
        {
            scores = scores.OrderByDescending(i => i.damageDone).ToList();
        }

        // Fills every row except the last, stopping early if there are fewer scores; the rank is
        // the one-based list position.
        for (var i = 0; i < ranks.Count - 1; i++)
        {
            if (scores.Count <= i)
            {
                break;
            }
            color = normalScoreColor;
            if (scores[i].player == cameraFocus)
            {
                hasBeenSet = true;
                color = playerScoreColor;
            }
            scores[i].rank = (i + 1);
            ranks[i].SetRankScore(scores[i], color);
        }

        // The reserved last row is read as index 5, which matches a six-row table. Example with 8
        // scores: a focus at index 6 goes in row 5 as rank 7, in playerScoreColor. A focus at
        // index 2 is highlighted in row 2, and row 5 shows rank 6. With 5 or fewer scores, row 5
        // is not touched.
        if (scores.Count > 5)
        {
            if (!hasBeenSet)
            {
                focusScoreIndex = scores.FindIndex(i => i.player == cameraFocus);
                scores[focusScoreIndex].rank = focusScoreIndex + 1;
                ranks[5].SetRankScore(scores[focusScoreIndex], playerScoreColor);
            }
            else
            {
                scores[5].rank = 6;
                ranks[5].SetRankScore(scores[5], normalScoreColor);
            }
        }
    }

    /// <summary>
    /// Copies each player's lifeTime, cut to whole seconds, and adds a survival bonus on every
    /// refresh: aliveTime / 10 up to 40 s, then a flat 4. At 25 s that is 2.5 per refresh, or about
    /// 5 per second at the 0.5 s rate.
    /// </summary>
    private void UpdateAliveTimes()
    {
        for (var i = 0; i < scores.Count; i++)
        {
            scores[i].aliveTime = (int)scores[i].player.lifeTime;
            if (scores[i].aliveTime > 40)
            {
                scores[i].score += 4;
            }
            else
            {
                scores[i].score += scores[i].aliveTime / 10f;
            }
        }
    }

    /// <summary>
    /// Zero-based index of cameraFocus in the current order, or -1 if no score belongs to it.
    /// </summary>
    public int GetHumanRank()
    {
        for (var i = 0; i < scores.Count; i++)
        {
            if (scores[i].player == cameraFocus)
            {
                return i;
            }
        }
        return -1;
    }

    public void CameraFocusChanged(Player player)
    {
        cameraFocus = player;
    }

    /// <summary>
    /// Clears the match stats except totalKill, marks the score dead and uses up one life, never
    /// going below zero. Players without a score are ignored. aliveTime is set again from lifeTime
    /// on the next refresh.
    /// </summary>
    public void PlayerDied(Player player)
    {
        playerScore = FindPlayerScore(player);
        if (playerScore == null)
        {
            return;
        }
        playerScore.score = 0f;
        playerScore.aliveTime = 0;
        playerScore.pieceCollected = 0;
        playerScore.kill = 0;
        playerScore.alive = false;
        if (playerScore.remainLife > 0)
        {
            playerScore.remainLife--;
        }
    }

    /// <summary>
    /// Scales pieceScore by alive time: 1x up to 10 s, aliveTime / 5 in between, and 4x from 20 s
    /// on. At 15 s a piece is worth 3x; at 11 s it is worth 2.2x.
    /// </summary>
    public void PieceCollected(Player pieceCollectorPlayer, Piece piece)
    {
        pieceCollectorPlayerScore = FindPlayerScore(pieceCollectorPlayer);
        if (pieceCollectorPlayerScore != null)
        {
            pieceCollectorPlayerScore.pieceCollected++;
            if (pieceCollectorPlayerScore.aliveTime <= 10)
            {
                pieceCollectorPlayerScore.score += pieceScore.value;
            }
            else if (pieceCollectorPlayerScore.aliveTime >= 20)
            {
                pieceCollectorPlayerScore.score += pieceScore.value * 4f;
            }
            else
            {
                pieceCollectorPlayerScore.score += (pieceScore.value * pieceCollectorPlayerScore.aliveTime) / 5f;
            }
        }
    }

    /// <summary>
    /// otherObject is read as the killer and source as the victim.
    /// </summary>
    public void OnPlayerDie(TwoObject death)
    {
        killer = death.otherObject.GetComponent<Player>();
        died = death.source.GetComponent<Player>();

        killerPlayerScore = FindPlayerScore(killer);

        if (killerPlayerScore != null)
        {
            killerPlayerScore.kill++;
            killerPlayerScore.totalKill++;
            // Up to 10 s a kill gives killScore once. After that it gives killScore * aliveTime /
            // 5 with no cap, so 30 s gives 6x.
            if (killerPlayerScore.aliveTime <= 10)
            {
                killerPlayerScore.score += killScore.value;
            }
            else
            {
                killerPlayerScore.score += (killScore.value * killerPlayerScore.aliveTime) / 5f;
            }
        }
        // Runs after the kill is credited, so a player who is both killer and victim has the new
        // kill wiped.
        PlayerDied(died);
    }

    /// <summary>
    /// Uses the same time scaling as a kill, but with lodeScore, and changes no kill counts.
    /// </summary>
    public void OnLodeDestroyed(Player destroyer)
    {
        killerPlayerScore = FindPlayerScore(destroyer);
        if (killerPlayerScore != null)
        {
            if (killerPlayerScore.aliveTime <= 10)
            {
                killerPlayerScore.score += lodeScore.value;
            }
            else
            {
                killerPlayerScore.score += (lodeScore.value * killerPlayerScore.aliveTime) / 5f;
            }

        }
    }

    /// <summary>
    /// Only sets alive again, since PlayerDied already cleared the stats. A spawnable with no score
    /// is ignored.
    /// </summary>
    public void OnPlayerRespawn(Spawnable spawnable)
    {
        respawnIndex = -1;
        for (var i = 0; i < scores.Count; i++)
        {
            if (scores[i].player == spawnable)
            {
                respawnIndex = i;
                break;
            }
        }
        if (respawnIndex != -1)
        {
            scores[respawnIndex].alive = true;
        }
    }

    /// <summary>
    /// Linear search that returns the first score for the player, or null.
    /// </summary>
    private Score FindPlayerScore(Player player)
    {
        for (var i = 0; i < scores.Count; i++)
        {
            if (scores[i].player == player)
            {
                return scores[i];
            }
        }
        return null;
    }


    /// <summary>
    /// Pays the rewards at the focused player's current list index from gainedRewards, which
    /// GameEndedWithSituation must have set. A rank past the reward rows gives nothing.
    /// </summary>
    public void GivePlayerRewards()
    {
        humanRank = GetHumanRank();
        if (gainedRewards.data.Count <= humanRank)
        {
            return;
        }
        // The multiplier is 1 plus one for each active booster, so 1 to 3. Example: with both
        // boosters, a reward of any other type is added three times, while a reward of expType is
        // always added once.
        rewardCoef = 1;
        if (boosterManager.GetDoubleReward())
        {
            rewardCoef++;
        }

        if (boosterManager.BoosterExistsForMode())
        {
            rewardCoef++;
        }

        for (var i = 0; i < gainedRewards.data[humanRank].rewards.Count; i++)
        {
            if (gainedRewards.data[humanRank].rewards[i].collectableType == expType)
            {
                inventorySetter.AddCountable(gainedRewards.data[humanRank].rewards[i]);
            }
            else
            {
                for (var j = 0; j < rewardCoef; j++)
                {
                    inventorySetter.AddCountable(gainedRewards.data[humanRank].rewards[i]);
                }
            }
        }
    }

    public void OnScoreTableActivity(bool value)
    {
        activeTable.gameObject.SetActive(value);
    }

    public void OnRewardTableActivity(bool value)
    {
        activeRewardTable.SetActive(value);
    }

    /// <summary>
    /// Restarting the timer puts the first refresh half a second after the start.
    /// </summary>
    public void GameStarted()
    {
        updateTimer = 0f;
        gameStarted = true;
    }

    public void OnGameEnd()
    {
        gameStarted = false;
    }
}
