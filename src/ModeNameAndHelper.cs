/*
 * Pairs a mode name with the helper object that ModeHelperSetter activates.
 */
using UnityEngine;

[System.Serializable]
public class ModeNameAndHelper
{
    public StringVariable modeName;

    public GameObject helperObject;
}
