/*
 * Keeps a persisted list of level gates, each tied to a named event, and answers whether
 * experience may carry the player past the current level. Loading, first-login initialization and
 * every event that clears a gate go through file IO at embargoDataPath.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ExpGainSetter : MonoBehaviour
{
    public GameEvent levelEmbargoDataLoaded;
    public GameEvent levelEmbargonDataInitialized;
    public LevelEmbargos levelEmbargos;
    public MainLevelSetter mainLevelSetter;
    public string embargoDataPath;

    public void LoadEmbargoData() {
        Debug.Log("Load Embargo " + embargoDataPath);
        levelEmbargos = (LevelEmbargos)IOUtils.FileIO.ReadData(embargoDataPath);
        levelEmbargoDataLoaded.Raise();
    }

    /// <summary>
    /// Writes the levelEmbargos already held on this component to disk before announcing them as
    /// initialized.
    /// </summary>
    public void FirstLogin() {
        SaveEmbargoData();
        levelEmbargonDataInitialized.Raise();
    }

    public void SaveEmbargoData() {
        Debug.Log("Save Embargo: " + embargoDataPath);
        IOUtils.FileIO.WriteData(embargoDataPath, levelEmbargos);
    }

    /// <summary>
    /// Every entry with this event name is marked passed, and the data is saved after each match.
    /// </summary>
    public void EventOccured(StringVariable eventName) {
        for (int i = 0; i < levelEmbargos.levelEmbargo.Count; i++) {
            if (levelEmbargos.levelEmbargo[i].eventName == eventName.value) {
                levelEmbargos.levelEmbargo[i].passed = true;
                SaveEmbargoData();
            }
        }
    }

    /// <summary>
    /// Only the first entry for the current level decides. For example, an entry at level 5 not yet
    /// passed returns false at level 5; a level with no entry returns true.
    /// </summary>
    public bool CheckExpGainable() {
        for (int i = 0; i < levelEmbargos.levelEmbargo.Count; i++) {
            if (mainLevelSetter.currentLevel.value == levelEmbargos.levelEmbargo[i].level) {
                if (levelEmbargos.levelEmbargo[i].passed) {
                    return true;
                }
                return false;
            }
        }
        return true;
    }

    public bool CheckPassLevel() {
        return CheckExpGainable();
    }
}

[System.Serializable]
public class LevelEmbargos {
    public List<LevelEmbargo> levelEmbargo;
}

[System.Serializable]
public class LevelEmbargo {
    public int level;
    public string eventName;
    public bool passed;
}
