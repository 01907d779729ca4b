/*
 * Asset holding a single TMP_Text reference in textData.
 */
using TMPro;
using UnityEngine;

public class TitleData : ScriptableObject
{
  public TMP_Text textData;
}
