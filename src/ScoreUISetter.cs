/*
 * Stores the given score table and resets ranks. It then steps through the table's child texts in
 * blocks of one row's field count, creating a RankText per block.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class ScoreUISetter : MonoBehaviour
{
    public List<RankText> ranks;
    public ScoreTable activeTable;

    private void SetActiveTable(ScoreTable activeTable)
    {
        this.activeTable = activeTable;
        ranks = new List<RankText>();
        var texts = activeTable.GetComponentsInChildren<TextMeshProUGUI>();
        var textCreater = 0;
        while (textCreater < texts.Length)
        {
            var t = new RankText();
            textCreater += activeTable.activeFields.Count;
        }
    }
}
