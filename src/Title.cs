/*
 * FontData bundles TextMeshPro styling values; Title is an asset that pairs a title string and
 * colour with its canvas and display objects and a list of effects.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

[System.Serializable]
public class FontData
{
    public TMP_FontAsset font;
    public Material fontMaterial;
    public FontStyles fontStyle;
    public Color colorVertex;
    public VertexGradient colorGradient;
    public float fontSize;
    public float characterSpacing;
}

[CreateAssetMenu(menuName ="IOUtils/Data/Title")]
public class Title : ScriptableObject
{
    public StringVariable title;
    public ColorVariable titleColor;
    public GameObject titleCanvasObject;
    public GameObject titleObject;

    public List<Effect> effects;
}
