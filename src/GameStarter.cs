/*
 * Runs the startup sequence: on Awake it decides whether this is a first login, then waits for
 * data callbacks before starting the scene. On a first login it raises onFirstLogin and waits for
 * four initialized callbacks (achievement, inventory, backpack, level embargo). Once all four have
 * arrived it stores FirstLogin as 0 and raises loadData. Otherwise it raises loadData at once.
 * Five loaded callbacks, shop included, must then all arrive, in any order, before onAllDataLoaded
 * and then startScene are raised.
 */
using UnityEngine;

[RequireComponent(typeof(IOUtilsExecutionOrderSetter))]
[ExecutionOrderTime(1000)]
public class GameStarter:MonoBehaviour
{
    /// <summary>
    /// When ticked, FirstLogin is written as 1 before the check, so the first-login path is forced
    /// on every start.
    /// </summary>
    public bool firstLogin;
    public GameEvent onAllDataLoaded;
    public GameEvent startScene;
    public GameEvent onFirstLogin;
    public GameEvent loadData;
    
    [ReadOnly]
    public bool achievementDataInitialized;
    [ReadOnly]
    public bool inventoryDataInitialized;
    [ReadOnly]
    public bool backPackDataInitialized;
    [ReadOnly]
    public bool levelEmbargoDataInitialized;

    [ReadOnly]
    public bool levelEmbargoDataLoaded;
    [ReadOnly]
    public bool achievementDataLoaded;
    [ReadOnly]
    public bool inventoryDataLoaded;
    [ReadOnly]
    public bool backPackDataLoaded;
    [ReadOnly]
    public bool shopDataLoaded;

    private void Awake()
    {
        CheckFirstLogin();
    }

    private void CheckFirstLogin()
    {
        if (firstLogin)
        {
            PlayerPrefs.SetInt("FirstLogin",1);
        }
        
        // A missing FirstLogin key reads as 1, so a new install takes the first-login path.
        if (PlayerPrefs.GetInt("FirstLogin",1)==1)
        {
            // The first-login path clears the initialized flags so that values kept in the
            // serialized fields cannot satisfy CheckInitializationProcess early.
            achievementDataInitialized=false;
            inventoryDataInitialized=false;
            backPackDataInitialized=false;
            levelEmbargoDataInitialized=false;
            
            achievementDataLoaded=false;
            backPackDataLoaded=false;
            inventoryDataLoaded=false;
            shopDataLoaded=false;
            levelEmbargoDataLoaded=false;
            onFirstLogin.Raise();
        }
        else
        {
            // Both branches clear the loaded flags, so only callbacks from this run can complete
            // CheckLoadingProcess.
            achievementDataLoaded=false;
            backPackDataLoaded=false;
            inventoryDataLoaded=false;
            shopDataLoaded=false;
            levelEmbargoDataLoaded=false;
            loadData.Raise();
        }
    }

    public void AchievementDataInitialized()
    {
        achievementDataInitialized = true;
        CheckInitializationProcess();
    }

    public void InventoryDataInitialized()
    {
        inventoryDataInitialized = true;
        CheckInitializationProcess();
    }

    public void BackPackDataInitialized()
    {
        backPackDataInitialized = true;
        CheckInitializationProcess();
    }

    public void LevelEmbargoDataInitialized()
    {
        levelEmbargoDataInitialized = true;
        CheckInitializationProcess();
    }

    private void CheckInitializationProcess()
    {
        if (inventoryDataInitialized && achievementDataInitialized && backPackDataInitialized &&
            levelEmbargoDataInitialized)
        {
            // FirstLogin is stored before loadData, so the next launch skips initialization.
            // Nothing here clears the initialized flags, so any initialized callback after all
            // four are set raises loadData again.
            PlayerPrefs.SetInt("FirstLogin",0);
            loadData.Raise();
        }
    }

    public void LevelEmbargoDataLoaded()
    {
        levelEmbargoDataLoaded = true;
        CheckLoadingProcess();
    }
    public void AchievementDataLoaded()
    {
        achievementDataLoaded = true;
        CheckLoadingProcess();
    }

    public void InventoryDataLoaded()
    {
        inventoryDataLoaded = true;
        CheckLoadingProcess();

    }

    public void BackPackDataLoaded()
    {
        backPackDataLoaded = true;
        CheckLoadingProcess();

    }

    public void ShopDataLoaded()
    {
        shopDataLoaded = true;
        CheckLoadingProcess();
    }

    public void CheckLoadingProcess()
    {
        // Shop has a loaded step but no initialized step. Whichever of the five callbacks arrives
        // last raises both events.
        if (inventoryDataLoaded && achievementDataLoaded && shopDataLoaded && backPackDataLoaded&&levelEmbargoDataLoaded)
        {
            onAllDataLoaded.Raise();
            startScene.Raise();
        }
    }
}
