/*
 * Builds the achievements screen: one button per mode from the achievement data and, when a mode
 * is picked, one displayer plus a splitter for each of that mode's achievement roots. Objects made
 * for the shown mode are tracked, so the next selection destroys them before building new ones.
 * The created mode buttons are kept so later calls can switch a mode's achievement indicator by
 * mode name. Both lists are created in Awake, so every other method relies on Awake having run.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class AchievementSceneSetter : MonoBehaviour
{
    public AchievementData achievementData;
    public GameObject buttonObject;
    public GameObject buttonParents;
    public GameObject modeParent;
    public GameObject achievementParent;
    public GameObject achievementDisplayerObje;
    public GameObject splitterObje;

    /// <summary>
    /// Buttons in mode order, searched by ThereIsAchievement and ThereIsNoAchievement.
    /// </summary>
    private List<AchievementModeButton> modeButtons;
    private AchievementModeButton achievementModeButton;
    private GameObject modeButton;
    /// <summary>
    /// Everything instantiated for the mode now shown, displayers and splitters interleaved;
    /// ClearEnviorement destroys it.
    /// </summary>
    private List<GameObject> enviorement;
    private GameObject tempObje;
    private GameObject tempSplitter;
    private AchievementDisplayerSetter achievementDisplayer;

    private void Awake() {
        enviorement = new List<GameObject>();
        modeButtons = new List<AchievementModeButton>();
    }

    public void CreateAchievementButtons() {
        for (int i = 0; i < achievementData.modes.Count; i++) {
            modeButton = Instantiate(buttonObject, buttonParents.transform);
            achievementModeButton = modeButton.GetComponent<AchievementModeButton>();
            achievementModeButton.button.image.sprite = achievementData.modes[i].buttonImage;
            achievementModeButton.text.text = achievementData.modes[i].modeDisplayName;
            achievementModeButton.modeName = achievementData.modes[i].modeName;
            modeButtons.Add(achievementModeButton);
        }
    }

    public void ModeSelected(StringVariable modeName) {
        // Old displayers go first; if no mode matches, the screen is only cleared and modeParent
        // is not activated.
        ClearEnviorement();
        for (int i = 0; i < achievementData.modes.Count; i++) {
            if (achievementData.modes[i].modeName == modeName) {
                CreateAchievements(achievementData.modes[i]);
                break;
            }
        }
    }

    public void CreateAchievements(ModeAchievements currentMode) {
        for (int i = 0; i < currentMode.roots.Count; i++) {
            // Each root yields a displayer immediately followed by a splitter, so three roots give
            // six children in that order under achievementParent.
            tempObje = Instantiate(achievementDisplayerObje, achievementParent.transform);
            tempSplitter = Instantiate(splitterObje, achievementParent.transform);
            tempObje.GetComponent<AchievementDisplayerSetter>().SetAchievementRoot(currentMode.roots[i]);
            enviorement.Add(tempObje);
            enviorement.Add(tempSplitter);
        }
        modeParent.SetActive(true);
    }

    private void ClearEnviorement() {
        for (int i = 0; i < enviorement.Count; i++) {
            // Unity destroys these at the end of the frame, but the list is emptied right away so
            // new objects are tracked from scratch.
            Destroy(enviorement[i]);
        }
        enviorement.Clear();
    }

    public void ThereIsAchievement(StringVariable modeName) {
        // Every button with this mode name is updated, not only the first.
        for (int i = 0; i < modeButtons.Count; i++) {
            if (modeButtons[i].modeName == modeName) {
                modeButtons[i].ThereIsAchievement();
            }
        }
    }

    public void ThereIsNoAchievement(StringVariable modeName) {
        for (int i = 0; i < modeButtons.Count; i++) {
            if (modeButtons[i].modeName == modeName) {
                modeButtons[i].ThereIsNoAchievement();
            }
        }
    }
}
