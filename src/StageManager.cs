/*
 * Switches between the listed stages. Set deactivates every stage and then activates the given
 * one, so only that stage stays active. ChangeStageUIInterface passes names on to the current
 * stage. GetStageByName returns the first stage with the given name, or logs and returns null.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;

public class StageManager : MonoBehaviour
{
    public List<Stage> stages;
    
    public Stage currentStage;

    public void Set(Stage initialStage)
    {
        DisableAllStages();

        currentStage = initialStage;
        currentStage.Activate();
    }

    void DisableAllStages()
    {
        for (int i = 0; i < stages.Count; i++)
        {
            stages[i].Deactivate();
        }
    }

    public void ChangeStageUIInterface(string stageName)
    {
        currentStage.Change(stageName);
    }
    
    public Stage GetStageByName(string stageName)
    {
        for (int i = 0; i < stages.Count; i++)
        {
            if (stages[i].stageName == stageName)
            {
                return stages[i];
            }
        }

        Debug.Log("ERROR: Stage couldnt find");
        return null;
    }
}
