/*
 * Raises the show-button event when the menu scene is activated, unless OnAdvertisementCooldown
 * has set the cooldown flag and OnCanWatchAdvertisement has not yet cleared it. The check waits
 * until the end of the frame and fires only if the watch button is still not interactable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AdvertisementButtonActivator : MonoBehaviour
{
    public GameEvent showButton;
    public Button watchAdvertisementButton;
    [ReadOnly] public bool onCooldown;

    public void OnMenuSceneActivated()
    {
        if (!onCooldown)
        {
            StartCoroutine(RaiseEvent());
        }
    }

    public void OnCanWatchAdvertisement()
    {
        onCooldown = false;
    }

    public void OnAdvertisementCooldown()
    {
        onCooldown = true;
    }

    IEnumerator RaiseEvent()
    {
        yield return new WaitForEndOfFrame();

        if (!watchAdvertisementButton.interactable)
        {
            showButton.Raise();
        }
    }
}
