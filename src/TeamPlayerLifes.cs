using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/GameModeUtils/TeamPlayerLifes")]
public class TeamPlayerLifes : ScriptableObject
{
    /// <summary>
    /// One life count per team, indexed by team number.
    /// </summary>
    public int[] teamLifes;
}
