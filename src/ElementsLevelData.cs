/*
 * Asset, created from the editor's asset menu, that holds a list of integer level points for each
 * element.
 */
using System.Collections.Generic;
using UnityEngine;
[CreateAssetMenu(menuName="IOUtils/ElementsLevel")]
public class ElementsLevelData : ScriptableObject
{
    public List<LevelData> levelDatas;
}
[System.Serializable]
public class LevelData
{
    public StringVariable elementName;
    public List<int> levelPoints;
}
