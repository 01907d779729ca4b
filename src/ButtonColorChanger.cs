/*
 * Switches a button image between two preset colors, bright and dark, on request.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonColorChanger : MonoBehaviour
{
    public Image buttonImage;
    public Color brightColor;
    public Color darkColor;

    public void Bright()
    {
        buttonImage.color = brightColor;
    }

    public void Dark()
    {
        buttonImage.color = darkColor;
    }
}
