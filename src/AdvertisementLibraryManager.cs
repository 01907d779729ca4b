/*
 * Initializes Unity Ads on platforms that support it, then checks or shows one rewarded placement.
 * Start replaces any showOptions set beforehand with a fresh instance, so ShowAd depends on Start
 * having run.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdvertisementLibraryManager : MonoBehaviour
{
    private string gameId;
    public ShowOptions showOptions;

    public string unityProjectId = "YOUR_UNITY_PROJECT_ID";
    public string placementId = "rewardedVideo";

    // Start is called before the first frame update
    void Start()
    {
        gameId = "YOUR_GAME_ID";
        showOptions = new ShowOptions();
        if (Advertisement.isSupported) {
            // The second argument false turns test mode off.
            Advertisement.Initialize(gameId, false);
        }
    }

    public bool CheckAdvertisementReady() {
        return Advertisement.IsReady(placementId);
    }

    public void ShowAd()
    {
        Advertisement.Show(placementId, showOptions);
    }
}
