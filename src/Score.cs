/// <summary>
/// Per-player match statistics, read by the scoreboard rows and by RankScoresHolder. Both
/// constructors zero the counters and mark the player alive, and neither sets playerName.
/// </summary>
public class Score
{
    public Player player;
    public string playerName;
    public bool alive;
    public int rank;
    public int pieceCollected;
    public float score;
    public int kill;
    public int aliveTime;
    public float damageDone;
    public int totalKill;
    public int remainLife;

    public Score(Player player)
    {
        this.player = player;
        rank = 0;
        damageDone = 0;
        score = 0;
        pieceCollected = 0;
        kill = 0;
        aliveTime = 0;
        totalKill = 0;
        alive = true;
    }

    /// <summary>
    /// Same as the first constructor, plus a starting life count; the first constructor leaves
    /// remainLife at 0.
    /// </summary>
    public Score(Player player, int remainLife)
    {
        this.player = player;
        rank = 0;
        damageDone = 0;
        score = 0;
        pieceCollected = 0;
        kill = 0;
        aliveTime = 0;
        totalKill = 0;
        alive = true;
        this.remainLife = remainLife;
    }
}
