/*
 * Button for one achievement mode: pressing it raises the mode-selected event with its name, and
 * two callbacks show or hide a warning image.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class AchievementModeButton : MonoBehaviour
{
    [ReadOnly] public StringVariable modeName;
    public GameEvent_StringVariable modeSelected;
    public GameEvent checkAchievement;
    public GameObject warningImage;
    public Button button;
    public TextMeshProUGUI text;


    public void OnButtonDown()
    {
        modeSelected.Raise(modeName);
    }

    public void ThereIsAchievement()
    {
        warningImage.SetActive(true);
    }

    public void ThereIsNoAchievement()
    {
        warningImage.SetActive(false);
    }
}
