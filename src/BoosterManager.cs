/*
 * Keeps three booster counts (gold, essence, war loot) in PlayerPrefs and ties each one to a group
 * of game modes. ModeChanged records the active mode, and BoosterExistsForMode and
 * DecreaseBoosterCount use the count whose mode list holds that mode. Every count change is saved
 * at once and announced through setDisplayers. A separate double-reward flag is set by
 * DoubleRewardActivated and cleared on every mode change.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class BoosterManager : MonoBehaviour
{
    /// <summary>
    /// PlayerPrefs keys for the three counts; they must be distinct, or two counts overwrite each
    /// other's saved value.
    /// </summary>
    public string goldBoosterPath;
    public string essenceBoosterPath;
    public string warLootBoosterPath;

    public GameEvent setDisplayers;

    [Header("Comparers")]
    public List<StringVariable> ioModeTypes;
    public List<StringVariable> miningModeTypes;
    public List<StringVariable> iohrModeTypes;
    /// <summary>
    /// Null until ModeChanged runs, so before that no list matches unless it holds a null entry.
    /// </summary>
    StringVariable currentMode;

    public int goldBoostersCount;
    public int essenceBoosterCount;
    public int warLootBoosterCount;

    [ReadOnly]
    public bool doubleRewardActivated;

    private void Awake()
    {
        // Missing keys load as 0, so a first run starts with no boosters.
        goldBoostersCount = PlayerPrefs.GetInt(goldBoosterPath, 0);
        essenceBoosterCount = PlayerPrefs.GetInt(essenceBoosterPath, 0);
        warLootBoosterCount = PlayerPrefs.GetInt(warLootBoosterPath, 0);
        setDisplayers.Raise();
    }

    public void ModeChanged(StringVariable modeName)
    {
        currentMode = modeName;
        doubleRewardActivated = false;
    }

    public void GoldBoosterActivated()
    {
        goldBoostersCount += 1;
        PlayerPrefs.SetInt(goldBoosterPath, goldBoostersCount);
        setDisplayers.Raise();
    }

    public void EssenceBoosterActivated()
    {
        essenceBoosterCount += 1;
        PlayerPrefs.SetInt(essenceBoosterPath, essenceBoosterCount);
        setDisplayers.Raise();
    }

    public void MaterialBoosterActivated()
    {
        warLootBoosterCount += 1;
        PlayerPrefs.SetInt(warLootBoosterPath, warLootBoosterCount);
        setDisplayers.Raise();
    }

    public bool BoosterExistsForMode()
    {
        // Modes are matched with ==. Lists are checked in the order gold, essence, war loot, so a
        // mode that sits in several lists gives true if any of its categories has stock.
        for (int i = 0; i < ioModeTypes.Count; i++)
        {
            if (currentMode == ioModeTypes[i] && goldBoostersCount > 0)
            {
                return true;
            }
        }

        for (int i = 0; i < miningModeTypes.Count; i++)
        {
            if (currentMode == miningModeTypes[i] && essenceBoosterCount > 0)
            {
                return true;
            }
        }

        for (int i = 0; i < iohrModeTypes.Count; i++)
        {
            if (currentMode == iohrModeTypes[i] && warLootBoosterCount > 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Uses one booster from the first category, in the same order as BoosterExistsForMode, whose
    /// list holds the current mode and whose count is positive. For example, a mining mode with
    /// essence 2 leaves 1, saves it and raises setDisplayers. With no match nothing changes, so
    /// counts never drop below zero here.
    /// </summary>
    public void DecreaseBoosterCount()
    {
        for (int i = 0; i < ioModeTypes.Count; i++)
        {
            if (currentMode == ioModeTypes[i] && goldBoostersCount>0)
            {
                goldBoostersCount -= 1;
                PlayerPrefs.SetInt(goldBoosterPath, goldBoostersCount);
                setDisplayers.Raise();
                return;
            }
        }

        for (int i = 0; i < miningModeTypes.Count; i++)
        {
            if (currentMode == miningModeTypes[i] && essenceBoosterCount > 0)
            {
                essenceBoosterCount -= 1;
                PlayerPrefs.SetInt(essenceBoosterPath, essenceBoosterCount);
                setDisplayers.Raise();
                return;
            }
        }

        for (int i = 0; i < iohrModeTypes.Count; i++)
        {
            if (currentMode == iohrModeTypes[i] && warLootBoosterCount > 0)
            {
                warLootBoosterCount -= 1;
                PlayerPrefs.SetInt(warLootBoosterPath, warLootBoosterCount);
                setDisplayers.Raise();
                return;
            }
        }

    }

    public bool GetDoubleReward()
    {
        return doubleRewardActivated;
    }

    public void DoubleRewardActivated()
    {
        doubleRewardActivated = true;
    }
}
