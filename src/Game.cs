/*
 * Builds a match from the selected GameMode. The gameMode setter hands the mode's rule,
 * environment setter, spawner and achievement listener to their interfaces. SetGame then builds
 * the environment, spawns players through the mode's PlayerSpawner and sets up every spawned
 * Player. The spawner's team lists and the PlayerTypes from playerTypeSelector are indexed with
 * the same team and slot numbers, so both must follow the same layout. SetGame needs a mode to be
 * assigned first, and it gives camera focus to the human player or, if there is none, to the first
 * player of team 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Game : MonoBehaviour
{
    public List<GameMode> gameModes;
    private GameMode _gameMode;

    [Header("Interfaces")]
    public GameRuleInterface gameRuleInterface;
    public EnviorementSetterInterface enviorementSetterInterface;
    public PlayerSpawnerInterface playerSpawnerInterface;
    public AchievementListenerInterface achievementListenerInterface;

    [Header("Managers")]
    public NicknamesManager nicknameManager;
    public WeaponAttacher weaponAttacher;
    public ScoreSetter scoreSetter;
    public InventorySetter inventorySetter;
    public DropPooler dropPooler;
    public BackPackInterface backPackInterface;
    public PlayerTypeSelector playerTypeSelector;
    public GlobalStateManager globalStateManager;
    public DropThrowerAttacher dropThrowerAttacher;

    [Header("Profiles")]
    public PlayerProfile humanProfile;
    public HumanElementProfile humanElementProfile;
    public AIBehaviour aiDefaultBehaviour;

    [Header("Events")]
    public GameEvent gameStarted;
    public GameEvent_Player cameraFocuserChanged;
    public GameEvent_GameObject gameBackgroundCreated;

    [Header("Types")]
    public StringVariable humanType;
    public StringVariable botType;
    public StringVariable serverType;
    public StringVariable bodyType;
    

    [Header("Objects")]
    public GameObject backpackObje;

    private List<List<Player>> teams;

    private PlayerTypes playerTypes;

    #region Events
    public delegate void DOnHumanOccured(Player human);
    public event DOnHumanOccured EOnHumanOccured;
    #endregion

    private bool focusFound;

    /// <summary>
    /// Picks the first mode whose modeName matches by ==; when none matches, gameMode and every
    /// interface keep their earlier values.
    /// </summary>
    public void OnGameModeSelected(StringVariable gameModeName)
    {
        for (int i = 0; i < gameModes.Count; i++)
        {
            if (gameModes[i].modeName == gameModeName)
            {
                gameMode = gameModes[i];
                break;
            }
        }
    }
    /// <summary>
    /// The setter stores the mode before forwarding its parts, so the interfaces switch to the new
    /// rule, environment setter, spawner and listener as soon as it is assigned, not in SetGame.
    /// </summary>
    public GameMode gameMode
    {
        get
        {
            return _gameMode;
        }
        set
        {
            _gameMode = value;

            gameRuleInterface.SetGameRule(value.gameRule);
            enviorementSetterInterface.enviorementSetter = value.enviorementSetter;
            playerSpawnerInterface.Set(value.playerSpawner);

            achievementListenerInterface.SetModeListener(value.achievementListener);
        }
    }

    public void SetGame()
    {
        // Reset for each match so that SetPlayer can record whether a human took the camera focus.
        focusFound = false;

        playerTypes = playerTypeSelector.OnSelectedMode(gameMode.modeName);

        // The environment must exist before the spawner gets its spawn packs and before players
        // are spawned under playerParent.
        enviorementSetterInterface.SetEnviorement();

        // Gives the spawner the spawn areas for each team; SpawnPlayers looks these up by team
        // number, so this call must come before it.
        playerSpawnerInterface.OnModeEnviorementCreated(_gameMode.enviorementSetter.modeEnviorement.teamSpawnPacks, _gameMode.enviorementSetter.modeEnviorement.modeBackground.gameObject);

        gameBackgroundCreated.Raise(_gameMode.enviorementSetter.modeEnviorement.modeBackground.gameObject);

        _gameMode.playerSpawner.SpawnPlayers(_gameMode.enviorementSetter.modeEnviorement.playerParent);

        // This is the spawner's own list, so teams holds the lists it just filled, one for each
        // entry of its team spawn counts.
        teams = _gameMode.playerSpawner.players;

        globalStateManager.InitializePlayers(teams);

        dropThrowerAttacher.AttachDropThrowers(teams, playerTypes);




        // The drop pool is set up only when the mode enables drops, and dropCount is passed to it
        // unchanged.
        if (gameMode.includeDropSystem)
        {
            dropPooler.SetDropPooler(gameMode.dropCount);
        }

        backpackObje.SetActive(gameMode.allowBackpack);

        scoreSetter.InitializeScores(teams, _gameMode.chasingTeamsOnScoreboard, gameMode.playerLifes);
        scoreSetter.SetRewards(gameMode.rewards);

        // Only the first player whose controller equals humanType by == gets the human element
        // skills as skill pack 0; both loops stop after that player.
        bool iSetted = false;

        for (int i = 0; i < playerTypes.teams.Count; i++)
        {
            for (int j = 0; j < playerTypes.teams[i].players.Count; j++)
            {
                if (playerTypes.teams[i].players[j].controller == humanType)
                {
                    playerTypes.teams[i].players[j].activeSkillPacks[0] = humanElementProfile.activeSkills;

                    iSetted = true;
                    break;
                }
            }
            if (iSetted)
                break;
        }

        // Weapons are attached before the loop below, which adds the controller components and
        // profiles.
        weaponAttacher.SetWeaponAttacher(playerTypes, teams);
        weaponAttacher.AttachWeapons();

        for (int i = 0; i < teams.Count; i++)
        {
            for (int j = 0; j < teams[i].Count; j++)
            {
                teams[i][j].globalStateManager = globalStateManager;

                SetPlayer(i, j);

            }
        }

        // When no slot was a human, the first player of team 0 becomes the focus, so team 0 needs
        // at least one player here.
        if (!focusFound)
        {
            cameraFocuserChanged.Raise(teams[0][0]);
        }
        //focus olmadıysa ilk botu seç
    }

    /// <summary>
    /// Sets up the player in team i, slot j from playerTypes.teams[i].players[j]. Humans get a
    /// HumanController and the shared humanProfile, filled from inventory and backpack. Bots get an
    /// AIController and a new profile from SetBotProfile. Level data and race are set for every
    /// player, including one whose controller is neither type.
    /// </summary>
    private void SetPlayer(int i,int j)
    {
        teams[i][j].GetComponent<Player>().SetTeamNo(i);

        if (StringVariable.EqualsByValue(playerTypes.teams[i].players[j].controller, humanType))
        {
            teams[i][j].playerType = humanType;

            // humanProfile is one shared object, so its weapon, skins and item pack are
            // overwritten for each human slot.
            humanProfile.weaponType = playerTypes.teams[i].players[j].weapon;

            Skin weaponSkin = inventorySetter.GetCurrentSkin(humanProfile.weaponType);
            humanProfile.weaponSkin = weaponSkin;


            Skin bodySkin = inventorySetter.GetCurrentSkin(bodyType);
            humanProfile.bodySkin = bodySkin;

            humanProfile.inventoryItemPack = backPackInterface.currentPack;


            HumanController humanController = (HumanController)teams[i][j].gameObject.AddComponent(typeof(HumanController));
            teams[i][j].controller = humanController;
            teams[i][j].GetComponent<PlayerProfileSetter>().SetProfile(humanProfile);
            // Raising focus here sets focusFound, which stops the team 0 fallback in SetGame.
            cameraFocuserChanged.Raise(teams[i][j]);
            EOnHumanOccured(teams[i][j]);
            focusFound = true;
        }
        else if (StringVariable.EqualsByValue(playerTypes.teams[i].players[j].controller, botType))
        {
            teams[i][j].playerType = botType;

            AIController aiController = (AIController)teams[i][j].gameObject.AddComponent(typeof(AIController));
            aiController.SetBehaviour(aiDefaultBehaviour);
            // Without getRandomAI the first entry of ais is used; with it, Range(0, Count) picks
            // an index below Count, such as 0, 1 or 2 for three entries.
            int ai = 0;
            if (playerTypes.teams[i].players[j].getRandomAI)
            {
                ai = UnityEngine.Random.Range(0, playerTypes.teams[i].players[j].ais.Count);
            }
            aiController.ai = new AIUser(playerTypes.teams[i].players[j].ais[ai]);
            aiController.AddAllSkillLogicsToAI();
            teams[i][j].controller = aiController;

            SetBotProfile(i, j);
        }

        teams[i][j].GetComponent<PlayerLevelSetter>().levelRequirements = gameMode.levelRequirements;
        teams[i][j].GetComponent<ElementLevelSetter_SingleChase>().data = gameMode.elementLevelRequirements;

        teams[i][j].race = playerTypes.teams[i].players[j].race;
    }

    /// <summary>
    /// Creates a new profile for each bot. Each random flag picks an index with Range(0, Count);
    /// without the flag, index 0 is used. So weaponSkins and bodySkins need at least one entry
    /// each.
    /// </summary>
    private void SetBotProfile(int i,int j)
    {
        PlayerProfileSetter pps = teams[i][j].GetComponent<PlayerProfileSetter>();

        PlayerProfile profile = new PlayerProfile();

        if (playerTypes.teams[i].players[j].useMobName)
        {
            profile.name = playerTypes.teams[i].players[j].mobName;
        }
        else
        {
            profile.name = nicknameManager.GetName();
            // Only names taken from nicknameManager are subscribed to go back to it; mob names are
            // not.
            pps.EOnPutbackName += nicknameManager.PutBackName;
        }



        int bodySkin = 0;
        int weaponSkin = 0;
        int cp = 0;
        int title = 0;

        if (playerTypes.teams[i].players[j].getRandomSkin)
        {
            weaponSkin = UnityEngine.Random.Range(0, playerTypes.teams[i].players[j].weaponSkins.Count);
            bodySkin = UnityEngine.Random.Range(0, playerTypes.teams[i].players[j].bodySkins.Count);
        }
        if (playerTypes.teams[i].players[j].getRandomInventoryItemPack)
        {
            cp = UnityEngine.Random.Range(0, playerTypes.teams[i].players[j].inventoryItemPacks.Count);
        }
        // The title is randomised only when the list exists and is non-empty, so Range is never
        // called on an empty title list.
        if (playerTypes.teams[i].players[j].titles != null
            && playerTypes.teams[i].players[j].titles.Count > 0
            && playerTypes.teams[i].players[j].getRandomTitle)
        {
            title = UnityEngine.Random.Range(0, playerTypes.teams[i].players[j].titles.Count);
        }






        profile.weaponSkin = playerTypes.teams[i].players[j].weaponSkins[weaponSkin];
        profile.bodySkin = playerTypes.teams[i].players[j].bodySkins[bodySkin];

        if (playerTypes.teams[i].players[j].titles != null
            && playerTypes.teams[i].players[j].titles.Count > 0)
        {
            profile.title = playerTypes.teams[i].players[j].titles[title];
        }
        else
        {
            profile.title = null;
        }
        
        
        
        // An empty pack list gives the bot a new empty InventoryItemPack instead of an index
        // lookup.
        if (playerTypes.teams[i].players[j].inventoryItemPacks.Count > 0)
        {
            profile.inventoryItemPack = playerTypes.teams[i].players[j].inventoryItemPacks[cp];
        }
        else
        {
            profile.inventoryItemPack = new InventoryItemPack();
        }
        
        pps.SetProfile(profile);
    }
}
