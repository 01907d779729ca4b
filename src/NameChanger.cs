/*
 * Raises the name-changed event with the text currently in the name field.
 */
using UnityEngine;
using TMPro;

public class NameChanger : MonoBehaviour
{
    public GameEvent_string onPlayerNameChanged;

    public TextMeshProUGUI nameField;

    public void NameChanged()
    {
        onPlayerNameChanged.Raise(nameField.text);
    }
}
