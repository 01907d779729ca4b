/*
 * Remembers the latest mode and, at game end, shows the double-reward object unless that mode is
 * in bannedModes. Before any mode change the mode is null, so the object shows.
 */
using System.Collections.Generic;
using UnityEngine;

public class ModeDoubleRewardAllower : MonoBehaviour
{
    public List<StringVariable> bannedModes;
    StringVariable currentMode;

    public GameObject doubleRewardObje;

    public void OnModeChanged(StringVariable modeName)
    {
        currentMode = modeName;
    }

    public void OnGameEnd()
    {
        if (!bannedModes.Contains(currentMode))
        {
            doubleRewardObje.SetActive(true);
        }
        else
        {
            doubleRewardObje.SetActive(false);
        }
    }
}
