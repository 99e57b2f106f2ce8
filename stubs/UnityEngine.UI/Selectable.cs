// Stands in for UnityEngine.UI Selectable and the selectables src uses (Button, Toggle, Slider, InputField) with
// their transition settings (SpriteState, ColorBlock, AnimationTriggers). Plain stand-in: values are kept and the
// events fire as in Unity (Toggle.isOn and Slider.value fire onValueChanged when the value changes).
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>Sprites a SpriteSwap transition shows per state.</summary>
    public struct SpriteState
    {
        public Sprite highlightedSprite { get; set; }
        public Sprite pressedSprite { get; set; }
        public Sprite selectedSprite { get; set; }
        public Sprite disabledSprite { get; set; }
    }

    /// <summary>Colours a ColorTint transition uses per state.</summary>
    public struct ColorBlock
    {
        public Color normalColor { get; set; }
        public Color selectedColor { get; set; }
    }

    /// <summary>Animator triggers an Animation transition sets per state.</summary>
    public class AnimationTriggers
    {
        public string normalTrigger { get; set; } = "Normal";
        public string selectedTrigger { get; set; } = "Selected";
    }

    /// <summary>Base of the interactive UI components.</summary>
    public class Selectable : MonoBehaviour
    {
        /// <summary>How the selectable shows its state.</summary>
        public enum Transition
        {
            ColorTint,
            SpriteSwap,
            Animation
        }

        private Graphic m_TargetGraphic;

        /// <summary>Whether it reacts to input.</summary>
        public bool interactable { get; set; } = true;

        /// <summary>The transition kind (ColorTint by default).</summary>
        public Transition transition { get; set; }

        /// <summary>State sprites.</summary>
        public SpriteState spriteState { get; set; }

        /// <summary>State colours (normal white, selected light grey).</summary>
        public ColorBlock colors { get; set; } = new ColorBlock { normalColor = Color.white, selectedColor = new Color(0.9607843f, 0.9607843f, 0.9607843f, 1f) };

        /// <summary>State triggers.</summary>
        public AnimationTriggers animationTriggers { get; set; } = new AnimationTriggers();

        /// <summary>The graphic the transition acts on; when none was set, the Image on this object.</summary>
        public Graphic targetGraphic
        {
            get
            {
                if (m_TargetGraphic == null)
                {
                    m_TargetGraphic = GetComponent<Image>();
                }
                return m_TargetGraphic;
            }
            set
            {
                m_TargetGraphic = value;
            }
        }

        /// <summary>targetGraphic as an Image.</summary>
        public Image image
        {
            get
            {
                return targetGraphic as Image;
            }
            set
            {
                targetGraphic = value;
            }
        }

        /// <summary>The Animator on this object.</summary>
        public Animator animator
        {
            get
            {
                return GetComponent<Animator>();
            }
        }
    }

    /// <summary>A clickable button.</summary>
    public class Button : Selectable
    {
        /// <summary>The click event type.</summary>
        public class ButtonClickedEvent : UnityEvent
        {
        }

        /// <summary>Raised on click.</summary>
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    /// <summary>An on/off switch.</summary>
    public class Toggle : Selectable
    {
        /// <summary>The value-changed event type.</summary>
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        private bool m_IsOn;

        /// <summary>Raised with the new value when isOn changes.</summary>
        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

        /// <summary>The state; setting a different value raises onValueChanged.</summary>
        public bool isOn
        {
            get
            {
                return m_IsOn;
            }
            set
            {
                if (m_IsOn == value)
                {
                    return;
                }
                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    /// <summary>A slider over the range 0..1.</summary>
    public class Slider : Selectable
    {
        /// <summary>The value-changed event type.</summary>
        public class SliderEvent : UnityEvent<float>
        {
        }

        private float m_MinValue = 0f;
        private float m_MaxValue = 1f;
        private float m_Value;

        /// <summary>Raised with the new value when value changes.</summary>
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        /// <summary>The value, clamped to the range; a change raises onValueChanged.</summary>
        public float value
        {
            get
            {
                return m_Value;
            }
            set
            {
                float v = System.Math.Clamp(value, m_MinValue, m_MaxValue);
                if (m_Value == v)
                {
                    return;
                }
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }

        /// <summary>The value as a fraction of the range.</summary>
        public float normalizedValue
        {
            get
            {
                return m_MaxValue == m_MinValue ? 0f : (m_Value - m_MinValue) / (m_MaxValue - m_MinValue);
            }
            set
            {
                this.value = m_MinValue + (m_MaxValue - m_MinValue) * value;
            }
        }
    }

    /// <summary>A text entry field.</summary>
    public class InputField : Selectable
    {
        private string m_Text = "";

        /// <summary>The entered text (null is kept as "").</summary>
        public string text
        {
            get
            {
                return m_Text;
            }
            set
            {
                m_Text = value ?? "";
            }
        }
    }
}
