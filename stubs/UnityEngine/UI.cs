// Stand-in for Unity's UnityEngine.UI widgets; input reaches them as calls, and nothing is drawn.
using UnityEngine.Events;

namespace UnityEngine.UI;

public class Button : MonoBehaviour
{
    public UnityEvent onClick { get; set; } = new UnityEvent();
}

public class Toggle : MonoBehaviour
{
    private bool on;

    public UnityEvent<bool> onValueChanged { get; set; } = new UnityEvent<bool>();

    public bool isOn
    {
        get => on;
        set
        {
            if (on == value) return;
            on = value;
            onValueChanged.Invoke(value);
        }
    }
}

public class Slider : MonoBehaviour
{
    private float current;
    public float minValue = 0, maxValue = 1;

    public UnityEvent<float> onValueChanged { get; set; } = new UnityEvent<float>();

    public float value
    {
        get => current;
        set
        {
            value = Mathf.Clamp(value, minValue, maxValue);
            if (current == value) return;
            current = value;
            onValueChanged.Invoke(value);
        }
    }
}

public class InputField : MonoBehaviour
{
    /// <summary>
    /// Setting text here raises no event; Unity's InputField.text setter invokes onValueChanged.
    /// </summary>
    public string text = "";

    public UnityEvent<string> onEndEdit { get; set; } = new UnityEvent<string>();
}

public class Image : MonoBehaviour
{
    public Sprite sprite;
}

public class Text : MonoBehaviour
{
    public string text = "";
    public int fontSize = 14;
    public TextAnchor alignment;

    // Every character is taken as half the font size wide.
    public float preferredWidth => text.Length * fontSize / 2f;

    public RectTransform rectTransform => (RectTransform)transform;
}

public enum TextAnchor
{
    UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight
}
