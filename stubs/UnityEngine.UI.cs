// Stand-in for Unity's UI package and TextMeshPro (not the packages themselves): the controls the
// game's scripts read and set. A click is the host's: it invokes onClick of an interactable button.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool isOn_;

        public bool isOn
        {
            get { return isOn_; }
            set
            {
                if (isOn_ == value) return;
                isOn_ = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue = 0f, maxValue = 1f;
        float value_;

        public float value
        {
            get { return value_; }
            set
            {
                float clamped = Mathf.Clamp(value, minValue, maxValue);
                if (value_ == clamped) return;
                value_ = clamped;
                onValueChanged.Invoke(clamped);
            }
        }
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;
            public OptionData(string text) { this.text = text; }
        }
        public class DropdownEvent : UnityEvent<int> { }
        public List<OptionData> options = new List<OptionData>();
        public DropdownEvent onValueChanged = new DropdownEvent();
        int value_;

        public int value
        {
            get { return value_; }
            set
            {
                // Any int is kept here, even one past the options, whereas Unity's Dropdown clamps
                // value to the option indexes.
                if (value_ == value) return;
                value_ = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class InputField : Selectable
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.MonoBehaviour
    {
        public string text = "";
    }
}
