/*
 * Offers an ad in return for a double reward. WatchAdvertisement shows an ad only when the manager
 * reports one ready. HandleShowResult, set as that ad's result callback, hides the button and
 * raises doubleRewardActivated only for a finished view.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using TMPro;

public class GameEndAdvertisementBooster : MonoBehaviour
{
    public GameEvent doubleRewardActivated;
    public GameObject doubleRewardButton;
    public AdvertisementLibraryManager advertisementLibraryManager;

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
            doubleRewardButton.SetActive(false);
            doubleRewardActivated.Raise();
        }
        else if (result == ShowResult.Skipped)
        {
            Debug.Log("Skipped");
        }
        else if (result == ShowResult.Failed)
        {
            Debug.Log("Failed");
        }
        // The callback is cleared after every result, so a later ad shown through the same options
        // does not reach this handler.
        advertisementLibraryManager.showOptions.resultCallback = null;
    }

}
