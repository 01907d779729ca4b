/*
 * Shows the new text only when it has no underscore and is at most 14 characters long; otherwise
 * the old text stays.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TextChanger : MonoBehaviour
{
    public TextMeshProUGUI text;
    public void OnChange(string newText)
    {
        if(newText.Contains("_"))
            return;
        if(newText.Length > 14)
            return;
        text.text = newText;
    }
}
