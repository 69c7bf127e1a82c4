// Stand-in for TextMeshPro, which is not to be had here: only the members that src/ calls. Nothing is drawn.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public enum TextAlignmentOptions
    {
        Center
    }

    public class TMP_Text : MonoBehaviour
    {
        public string text = string.Empty;
        public Color color = new Color(1f, 1f, 1f);
        public TextAlignmentOptions alignment;
        public float fontSize;
    }

    public class TextMeshPro : TMP_Text
    {
    }

    public class TMP_Dropdown : Selectable
    {
        public int value;
    }

    public class TMP_InputField : Selectable
    {
        string current = string.Empty;
        public UnityEvent<string> onValueChanged = new UnityEvent<string>();

        // Fires onValueChanged when the text changes, not when it is set to the same text.
        public string text
        {
            get => current;
            set
            {
                if (current != value)
                {
                    current = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }
}
