/*
 * Columns a score table shows, and the column it sorts by.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScoreTable : MonoBehaviour
{
    public StringVariable orderByCondition;
    public List<StringVariable> activeFields;
}
