/*
 * Turns piece, kill and lode events into score and turns score into levels. Each level costs the
 * requirement at index currentLevel-1; that cost is subtracted from the score and the level-up
 * event is raised. Respawn resets the score to 0 and the level to 1.
 */
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
public class PlayerLevelSetter : MonoBehaviour
{
    [ReadOnly]
    public List<FloatVariable> levelRequirements;
    public Player player;
    public float levelScore;
    public int currentLevel;
    public FloatVariable piecePoint;
    public FloatVariable killPoint;
    public FloatVariable lodePoint;
    public delegate void DOnPlayerLevelUp();
    public event DOnPlayerLevelUp EOnPlayerLevelUp;
    void Awake()
    {
        player.EOnPieceCollected+=PieceEaten;
        player.EOnKillEnemy+=EnemyKilled;
        player.EOnSpawn+=OnPlayerRespawn;
        player.EOnLodeDestroyed+=LodeDestroyed;
    }
    public void ScoreGained(float score)
    {
        levelScore+=score;
        // Once currentLevel passes the requirement count, no further level-ups happen, but score
        // still builds up.
        if(currentLevel<=levelRequirements.Count)
        CheckLevelUp();
    }
    public void CheckLevelUp()
    {
        // Recurses so one large gain can cross several levels. Example: requirements 10 and 20,
        // level 1, score 35: pay 10 (25 left, level 2), then pay 20 (5 left, level 3), then stop
        // because 3 exceeds the count.
        if(levelScore>=levelRequirements[currentLevel-1])
        {
            levelScore-=levelRequirements[currentLevel-1].value;
            LevelUp();
            if(currentLevel<=levelRequirements.Count)
            CheckLevelUp();
        }
    }
    public void LevelUp()
    {
        currentLevel++;
        EOnPlayerLevelUp();
    }
    void PieceEaten(Player source,Piece piece)
    {
        ScoreGained(piecePoint.value);
    }
    void EnemyKilled()
    {
        ScoreGained(killPoint.value);
    }
    void LodeDestroyed(Player source)
    {
        ScoreGained(lodePoint.value);
    }
    public void OnPlayerRespawn(IOUtils.Spawnable spawnable)
    {
        levelScore=0;
        currentLevel=1;
    }
}
