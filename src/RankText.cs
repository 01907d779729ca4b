/*
 * Binds one scoreboard row's text fields and fills them from a Score. Each field is optional:
 * SetRankScore skips any that are null, so a row can show only some columns. The setters just swap
 * in other text objects.
 */
using TMPro;
using UnityEngine;

[System.Serializable]
public class RankText
{
    public TextMeshProUGUI rank;
    public TextMeshProUGUI name;
    public TextMeshProUGUI kill;
    public TextMeshProUGUI scorePoint;
    public TextMeshProUGUI aliveTime;
    public TextMeshProUGUI damage;
    public TextMeshProUGUI alive;
    public TextMeshProUGUI totalKill;
    public TextMeshProUGUI remainLife;

    public void SetRank(TextMeshProUGUI rank)
    {
        this.rank = rank;
    }
    public void SetName(TextMeshProUGUI name)
    {
        this.name = name;
    }
    public void SetKill(TextMeshProUGUI kill)
    {
        this.kill = kill;
    }
    public void SetTotalKill(TextMeshProUGUI totalKill)
    {
        this.totalKill = totalKill;
    }
    public void SetScorePoint(TextMeshProUGUI scorePoint)
    {
        this.scorePoint = scorePoint;
    }
    public void SetAliveTime(TextMeshProUGUI aliveTime)
    {
        this.aliveTime = aliveTime;
    }
    public void SetDamage(TextMeshProUGUI damage)
    {
        this.damage = damage;
    }
    public void SetAlive(TextMeshProUGUI alive)
    {
        this.alive = alive;
    }
    public void SetRemainLife(TextMeshProUGUI remainLife)
    {
        this.remainLife = remainLife;
    }
    public void SetRankScore(Score score, Color color)
    {
        // Every shown value takes the passed colour, except the alive column, which uses its own
        // fixed colours.
        if (rank != null)
        {
            rank.text = score.rank.ToString();
            rank.color = color;
        }
        if (name != null)
        {
            name.color = color;
            // The name comes from the player's PlayerProfileSetter profile, not from
            // score.playerName.
            name.text = score.player.GetComponent<PlayerProfileSetter>().playerProfile.name;
        }
        if (kill != null)
        {
            kill.text = score.kill.ToString();
            kill.color = color;
        }
        if (scorePoint != null)
        {
            scorePoint.color = color;
            // The cast truncates, so a score of 12.9 shows as 12.
            scorePoint.text = ((int)score.score).ToString();
        }
        if (aliveTime != null)
        {
            aliveTime.text = score.aliveTime.ToString();
            aliveTime.color = color;
        }
        if (damage != null)
        {
            damage.text = score.damageDone.ToString();
            damage.color = color;
        }
        if (totalKill != null)
        {
            totalKill.text = score.totalKill.ToString();
            totalKill.color = color;
        }
        if (alive != null)
        {
            // Alive shows in green and dead in red, whatever colour was passed.
            if (score.alive)
            {
                alive.text = "Alive";
                alive.color = Color.green;
            }
            else
            {
                alive.text = "Dead";
                alive.color = Color.red;
            }
        }
        if (remainLife != null)
        {
            remainLife.text = score.remainLife.ToString();
            remainLife.color = color;
        }

    }
}
