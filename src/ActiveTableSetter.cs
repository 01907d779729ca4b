/*
 * Points the ScoreSetter at the score table and reward object that belong to the selected game
 * mode, picked from an inspector list of mode entries.
 */
using System.Collections.Generic;

using UnityEngine;

[System.Serializable]
public class ModeScoreTable
{
    public StringVariable modeName;
    public ScoreTable scoreTable;
    public GameObject rewardPartObje;

}
public class ActiveTableSetter : MonoBehaviour
{
    public ScoreSetter scoreSetter;

    public List<ModeScoreTable> modeTableList;
    public void OnGameModeSelected(StringVariable modeName)
    {
        for(int i = 0; i < modeTableList.Count; i++)
        {
            // Compares StringVariable references, not text; the first match wins, and with no
            // match nothing changes.
            if(modeTableList[i].modeName == modeName)
            {
                scoreSetter.SetScoreTable(modeTableList[i].scoreTable);
                scoreSetter.SetRewardTable(modeTableList[i].rewardPartObje);
                break;
            }
        }
    }
}
