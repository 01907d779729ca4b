/*
 * Shows the player's level as text, counting up from 1 on each level-up event and going back to 1
 * on respawn.
 */
using UnityEngine;
using TMPro;
public class LevelUpTextSetter : MonoBehaviour
{
    public PlayerLevelSetter playerLevelSetter;
    public Player player;
    public TextMeshPro textMesh;
    [ReadOnly]
    public int level;
    void Awake()
    {
        playerLevelSetter.EOnPlayerLevelUp+=OnPlayerLevelUp;
        player.EOnSpawn+=OnPlayerRespawn;
        level=1;
    }
    public void OnPlayerLevelUp()
    {
        // Pre-increment, so the text shows the new level.
        SetLevelText(++level);
    }
    public void OnPlayerRespawn(IOUtils.Spawnable spawnable)
    {
        level=1;
        SetLevelText(level);
    }
    public void SetLevelText(int no)
    {
        textMesh.text=no.ToString();
    }
}
