/*
 * Parses underscore-separated admin commands and turns them into game events: granting countables,
 * skins, titles or achievement progress, refreshing shop or dice views, or opening a game mode.
 * The first word picks the command family and later words pick the item; for example
 * "Get_Countable_Gold_50" splits into Get, Countable, Gold and 50. Methods share state through
 * fields: words holds the current split, and the achievement path hands modeName, rootName and
 * currentMode from one helper to the next. Unknown commands or too few words do nothing.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class Hack_AdminMode : MonoBehaviour
{
    public MainLevelSetter mainLevelSetter;
    public GameEvent refreshInventory;
    public GameEvent refreshSkins;
    public GameEvent refreshShopPage;
    public GameEvent refreshDice;

    public GameEvent_Skin skinGained;
    public GameEvent_CountableUser countableGained;
    public GameEvent_Title titleGained;

    public CollectableGameData allData;
    public AchievementData achievementData;

    [Header("Achievement")]
    public GameEvent_StringVariable achievementConditionOccured;
    public GameEvent_StringVariable activeModeChanged;
    public GameEvent checkAchievements;

    [Header("Mode Load")]
    public List<StringVariable> modeNames;
    public GameEvent gameModeSelectionSceneDeactivated;
    public GameEvent_StringVariable openMode;
    public GameEvent setGame;

    /// <summary>
    /// Result of the last split; every handler reads from it, so PlayerHackManager must run first.
    /// </summary>
    public string[] words;

    private string modeName;
    private string rootName;
    private ModeAchievements currentMode;
    private AchievementRoot currentAchievementRoot;
    private int count;
    private string afterText;

    public void PlayerHackManager(string sentence) {
        words = sentence.Split('_');
        // The switch is case-sensitive, and the first word is not stripped of control characters.
        switch (words[0]) {
            case "Get":
                Getter();
                break;
            case "Refresh":
                Refresher();
                break;
            case "LoadMode":
                ModeLoader();
                break;
        }
    }

    private void ModeLoader() {
        // Needs at least three words: the command and the two halves of the mode name.
        if (words.Length <= 2) {
            return;
        }
        // Mode names contain one underscore, so they are rejoined from two words. Strips
        // everything outside printable ASCII, such as trailing newlines or control characters
        // from text input, before comparing against names.
        modeName = Regex.Replace(words[1] + "_" + words[2], @"[^\u0020-\u007E]", string.Empty);

        for (int i = 0; i < modeNames.Count; i++) {
            if (modeNames[i].value == modeName) {
                gameModeSelectionSceneDeactivated.Raise();
                // Only the first matching name fires, sending three events in this order:
                // selection screen off, mode opened, game set up.
                openMode.Raise(modeNames[i]);
                setGame.Raise();
                return;
            }
        }
    }

    private void Refresher() {
        if (words.Length <= 1) {
            return;
        }
        switch (Regex.Replace(words[1], @"[^\u0020-\u007E]", string.Empty)) {
            case "Shop":
                refreshShopPage.Raise();
                break;
            case "Dice":
                refreshDice.Raise();
                break;
        }
    }

    private void Getter() {
        if (words.Length <= 1) {
            return;
        }
        switch (Regex.Replace(words[1], @"[^\u0020-\u007E]", string.Empty)) {
            case "Countable":
                GetCountable();
                break;
            case "Skin":
                GetSkin();
                break;
            case "Score":
                GetAchievementScore();
                break;
            case "Title":
                GetTitle();
                break;
            case "All":
                GetAll();
                break;
        }
    }

    private void GetAchievementScore() {
        // Needs six words, Get_Score_<mode half>_<mode half>_<root>_<count>; for example
        // Get_Score_A_B_Kills_3 raises the Kills root's condition three times.
        if (words.Length <= 5) {
            return;
        }
        modeName = words[2] + "_" + words[3];
        rootName = words[4];
        // A mode or root that matches nothing changes nothing.
        if (!SetMode() || !SetAchievementRoot()) {
            return;
        }
        // An unparsable count leaves count at 0, so no condition is raised but the achievement
        // check still runs; int.TryParse accepts trailing whitespace such as a newline.
        int.TryParse(words[5], out count);
        // The active mode is announced first, then the conditions, then the check.
        activeModeChanged.Raise(currentMode.modeName);
        for (int i = 0; i < count; i++) {
            achievementConditionOccured.Raise(currentAchievementRoot.type);
        }
        checkAchievements.Raise();
    }

    /// <summary>
    /// Reads the modeName field set by the caller and stores the first match in currentMode, which
    /// SetAchievementRoot then searches.
    /// </summary>
    private bool SetMode() {
        for (int i = 0; i < achievementData.modes.Count; i++) {
            if (achievementData.modes[i].modeName.value == modeName) {
                currentMode = achievementData.modes[i];
                return true;
            }
        }
        Debug.Log("<color=red>ERROR: Hack_AdminMode.SetMode() - Mode Couldnt Find</color>");
        return false;
    }

    private bool SetAchievementRoot() {
        for (int i = 0; i < currentMode.roots.Count; i++) {
            if (rootName == currentMode.roots[i].type.value) {
                currentAchievementRoot = currentMode.roots[i];
                return true;
            }
        }
        Debug.Log("<color=red>ERROR: Hack_AdminMode.SetAchievementRoot() - Root Couldnt Find</color>");
        return false;
    }

    private void GetCountable() {
        // Needs four words, Get_Countable_<type>_<amount>; the amount comes from int.TryParse, so
        // an unparsable number grants 0.
        if (words.Length <= 3) {
            return;
        }
        int.TryParse(words[3], out count);
        for (int i = 0; i < allData.countables.Count; i++) {
            if (allData.countables[i].collectableType.value == words[2]) {
                countableGained.Raise(new CountableUser(allData.countables[i], count));
                refreshInventory.Raise();
                return;
            }
        }
    }

    private void GetTitle() {
        if (words.Length <= 2) {
            return;
        }
        for (int i = 0; i < allData.titles.Count; i++) {
            // The title word is stripped of characters outside printable ASCII before an exact,
            // case-sensitive comparison.
            afterText = Regex.Replace(words[2], @"[^\u0020-\u007E]", string.Empty);
            if (allData.titles[i].title.value.Equals(afterText)) {
                titleGained.Raise(allData.titles[i]);
                return;
            }
        }
    }

    private void GetSkin() {
        // Needs four words, Get_Skin_<root type>_<skin name>; only the first skin found with that
        // name under a matching root is granted.
        if (words.Length <= 3) {
            return;
        }
        for (int i = 0; i < allData.skinRoots.Count; i++) {
            if (allData.skinRoots[i].type.value == words[2]) {
                for (int j = 0; j < allData.skinRoots[i].skins.Count; j++) {
                    afterText = Regex.Replace(words[3], @"[^\u0020-\u007E]", string.Empty);
                    if (allData.skinRoots[i].skins[j].skinName.Equals(afterText)) {
                        skinGained.Raise(allData.skinRoots[i].skins[j]);
                        refreshSkins.Raise();
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Grants every skin and then every title; countables and achievement scores are not touched.
    /// </summary>
    private void GetAll() {
        GetAllSkins();
        GetAllTitles();
    }

    private void GetAllTitles() {
        for (int i = 0; i < allData.titles.Count; i++) {
            titleGained.Raise(allData.titles[i]);
        }
    }

    private void GetAllSkins() {
        for (int i = 0; i < allData.skinRoots.Count; i++) {
            for (int j = 0; j < allData.skinRoots[i].skins.Count; j++) {
                skinGained.Raise(allData.skinRoots[i].skins[j]);
            }
        }
        // One refresh after all skins rather than one per skin.
        refreshSkins.Raise();
    }
}
