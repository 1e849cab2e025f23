// Stand-in for the Unity engine: UnityEngine.UI. The components hold their values (text, sprite, colour, isOn, value...)
// and raise their events; nothing is drawn. Text sizes are estimated from the character count.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public abstract class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public RectTransform rectTransform => transform as RectTransform;
        public virtual Texture mainTexture => null;
        public virtual void SetNativeSize() { }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple = 0, Sliced = 1, Tiled = 2, Filled = 3 }
        public Sprite sprite;
        public Type type;
        public override Texture mainTexture => sprite?.texture;
        public override void SetNativeSize()
        {
            if (sprite != null) ((RectTransform)transform).sizeDelta = sprite.rect.size;
        }
    }

    public class Text : MaskableGraphic
    {
        string _text = "";
        public string text { get => _text; set => _text = value ?? ""; }
        public Font font;
        public int fontSize = 14;
        public FontStyle fontStyle;
        public TextAnchor alignment;
        public HorizontalWrapMode horizontalOverflow;
        public VerticalWrapMode verticalOverflow;
        public float preferredWidth => _text.Split('\n').Max(l => l.Length) * fontSize * 0.6f;
        public float preferredHeight => _text.Split('\n').Length * fontSize * 1.2f;
    }

    public class Mask : Behaviour { }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        public ToggleGroup group;
        bool _isOn;
        public bool isOn
        {
            get => _isOn;
            set
            {
                if (_isOn == value) return;
                if (!value && group != null && !group.allowSwitchOff && group.ActiveToggles().All(t => t == this)) return;
                _isOn = value;
                if (value && group != null) foreach (var t in group.Toggles().Where(t => t != this && t.isOn).ToArray()) t.isOn = false;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class ToggleGroup : Behaviour
    {
        public bool allowSwitchOff;
        internal IEnumerable<Toggle> Toggles() => Engine.LiveObjects().SelectMany(g => g.components.OfType<Toggle>()).Where(t => t.group == this);
        public IEnumerable<Toggle> ActiveToggles() => Toggles().Where(t => t.isOn && t.isActiveAndEnabled);
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue = 0f, maxValue = 1f;
        float _value;
        public float value
        {
            get => _value;
            set
            {
                var v = Mathf.Clamp(value, minValue, maxValue);
                if (v == _value) return;
                _value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class InputField : Selectable
    {
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public SubmitEvent onEndEdit = new SubmitEvent();
        string _text = "";
        public string text
        {
            get => _text;
            set { var v = value ?? ""; if (v == _text) return; _text = v; onValueChanged.Invoke(v); }
        }
    }

    public class ScrollRect : Behaviour
    {
        public RectTransform content, viewport;
        public bool horizontal = true, vertical = true;
        public Vector2 velocity;
        /// <summary>
        /// A plain field here: setting it moves no content, unlike Unity, where it scrolls the
        /// content.
        /// </summary>
        public Vector2 normalizedPosition;
        public float verticalNormalizedPosition { get => normalizedPosition.y; set => normalizedPosition.y = value; }
    }

    public class ContentSizeFitter : Behaviour
    {
        /// <summary>
        /// Empty in this stub; in Unity this resizes the rectangle's height to its preferred size.
        /// </summary>
        public void SetLayoutVertical() { }
    }

    /// <summary>
    /// Arranges nothing here; Unity's group positions and sizes its children.
    /// </summary>
    public class VerticalLayoutGroup : Behaviour { }
}
