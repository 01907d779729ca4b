using UnityEngine;

[CreateAssetMenu(menuName = "IOUtils/GameModeUtils/TeamPlayerLifes")]
public class TeamPlayerLifes : ScriptableObject
{
    /// <summary>
    /// Presumably indexed by team number.
    /// </summary>
    public int[] teamLifes;
}
