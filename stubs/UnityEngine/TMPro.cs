// Stand-in for TextMeshPro: text components and the input field as data holders (nothing is
// drawn); the host types into TMP_InputField.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    [Flags]
    public enum FontStyles { Normal = 0, Bold = 1, Italic = 2 }

    public enum TextAlignmentOptions { Left, Center, Right }

    [Serializable]
    public struct VertexGradient { }

    public class TMP_FontAsset : UnityEngine.Object { }

    public class TMP_Text : Graphic
    {
        [SerializeField] string textValue = "";

        public string text { get { return textValue; } set { textValue = value ?? ""; } }
        public float fontSize = 36f;
        public TMP_FontAsset font;
        public FontStyles fontStyle;
        public TextAlignmentOptions alignment;

    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TextMeshPro : TMP_Text { }

    public class TMP_InputField : Selectable
    {
        [Serializable]
        public class SubmitEvent : UnityEvent<string> { }

        public string text = "";
        public TMP_Text textComponent;
        public SubmitEvent onValueChanged = new SubmitEvent();
        public SubmitEvent onEndEdit = new SubmitEvent();

        /// <summary>The host's part: a player typing the text and ending the edit.</summary>
        public void Type(string value)
        {
            if (!interactable || !isActiveAndEnabled) return;
            text = value;
            if (textComponent != null) textComponent.text = value;
            onValueChanged.Invoke(value);
            onEndEdit.Invoke(value);
        }
    }
}
