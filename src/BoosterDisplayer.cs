/*
 * Shows each booster indicator object exactly when the BoosterManager holds at least one booster
 * of that kind; a count of zero or below hides it. SetBoosterDisplayers must run again after any
 * count change to keep the indicators in step.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoosterDisplayer : MonoBehaviour
{
    public BoosterManager boosterManager;

    public GameObject goldBoosterDisplayerObject;
    public GameObject essenceBoosterDisplayerObject;
    public GameObject lootBoosterDisplayerObject;

    public void SetBoosterDisplayers()
    {

        if (boosterManager.goldBoostersCount>0)
        {
            goldBoosterDisplayerObject.SetActive(true);
        }
        else
        {
            goldBoosterDisplayerObject.SetActive(false);
        }

        if (boosterManager.essenceBoosterCount>0)
        {
            essenceBoosterDisplayerObject.SetActive(true);
        }
        else
        {
            essenceBoosterDisplayerObject.SetActive(false);
        }

        if (boosterManager.warLootBoosterCount>0)
        {
            lootBoosterDisplayerObject.SetActive(true);
        }
        else
        {
            lootBoosterDisplayerObject.SetActive(false);
        }
    }


}
