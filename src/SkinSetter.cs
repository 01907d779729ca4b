/*
 * SkinType groups skins under a type; SkinSetter is a component with no members.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SkinType
{
    public StringVariable skinType;
    public List<Skin> skins;
}

[System.Serializable]
public class SkinSetter : MonoBehaviour
{
}
