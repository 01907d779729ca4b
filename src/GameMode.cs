using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Game modeleri burada toparlanıyor ama sadece datalardan oluştuuğu için gamemode-editor a taşımanın bir anlamı yok şuanlık
/// </summary>
[CreateAssetMenu(menuName = "IOUtils/GameModeUtils/GameMode")]
public class GameMode : ScriptableObject
{
    public StringVariable modeName;


    public PlayerTypes playerTypes;
    public PlayerSpawner playerSpawner;
    public EnviorementSetter enviorementSetter;

    [SerializeField]
    public GameRule gameRule;

    public AchievementListener achievementListener;

    public bool allowBackpack;

    public bool includeDropSystem;



    public int dropCount;

    public List<RewardType> rewards;

    public List<FloatVariable> levelRequirements;

    public ElementsLevelData elementLevelRequirements;

    public TeamPlayerLifes playerLifes;

    /// <summary>
    /// Passed as given to the score setter alongside the teams.
    /// </summary>
    public int[] chasingTeamsOnScoreboard;
}
