/*
 * Shows an advertisement through the library manager when one is ready, and raises the reward
 * event only when the ad reports Finished. The result callback is set just before ShowAd and
 * cleared after every result, so a later show does not start with an old handler.
 */
using UnityEngine.Advertisements;
using UnityEngine;

public class AdvertisementManager : MonoBehaviour
{
    public AdvertisementLibraryManager advertisementLibraryManager;
    
    public GameEvent advertisementRewardGained;

    public void WatchAdvertisement()
    {
        if (advertisementLibraryManager.CheckAdvertisementReady())
        {
            advertisementLibraryManager.showOptions.resultCallback = HandleShowResult;
            advertisementLibraryManager.ShowAd();
        }
        else
        {
            Debug.Log("Advertisement is not ready");
        }
    }

    public void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            Debug.Log("Finished");
            advertisementRewardGained.Raise();
        }
        else if (result == ShowResult.Skipped)
        {
            Debug.Log("Skipped");
        }
        else if (result == ShowResult.Failed)
        {
            Debug.Log("Failed");
        }

        advertisementLibraryManager.showOptions.resultCallback = null;
    }
}
