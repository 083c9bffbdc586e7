// Stand-in for the Unity engine: UnityEngine.UI controls (Selectable, Button, Toggle, ToggleGroup, Slider, Scrollbar, InputField, ScrollRect) holding their values; their events are UnityEvents that run their listeners.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [Serializable]
    public struct ColorBlock
    {
        public Color normalColor, highlightedColor, pressedColor, selectedColor, disabledColor;
        public float colorMultiplier, fadeDuration;
        public static ColorBlock defaultColorBlock => new ColorBlock
        {
            normalColor = Color.white, highlightedColor = new Color(0.96f, 0.96f, 0.96f), pressedColor = new Color(0.78f, 0.78f, 0.78f),
            selectedColor = new Color(0.96f, 0.96f, 0.96f), disabledColor = new Color(0.78f, 0.78f, 0.78f, 0.5f), colorMultiplier = 1, fadeDuration = 0.1f
        };
    }

    public class Selectable : UIBehaviour
    {
        public enum Transition { None, ColorTint, SpriteSwap, Animation }
        [SerializeField] bool m_Interactable = true;
        Graphic m_TargetGraphic;
        public bool interactable { get => m_Interactable; set => m_Interactable = value; }
        public Transition transition { get; set; } = Transition.ColorTint;
        public ColorBlock colors { get; set; } = ColorBlock.defaultColorBlock;
        public Graphic targetGraphic { get { if (!m_TargetGraphic) m_TargetGraphic = GetComponent<Graphic>(); return m_TargetGraphic; } set => m_TargetGraphic = value; }
        public Image image { get => targetGraphic as Image; set => targetGraphic = value; }
        // Parent CanvasGroups can switch interaction off, up to one that ignores its parents.
        public virtual bool IsInteractable()
        {
            if (!m_Interactable) return false;
            for (var t = transform; t != null; t = t.parent)
                foreach (var g in t.GetComponents<CanvasGroup>())
                {
                    if (!g.enabled) continue;
                    if (!g.interactable) return false;
                    if (g.ignoreParentGroups) return true;
                }
            return true;
        }
    }

    [RequireComponent(typeof(Image))]
    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get => m_OnClick ??= new ButtonClickedEvent(); set => m_OnClick = value; }
        /// <summary>
        /// Unity's Button also handles the submit event through ISubmitHandler; this stub's Button
        /// is clicked only through OnPointerClick.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable()) onClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public enum ToggleTransition { None, Fade }
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        [SerializeField] bool m_IsOn;
        [SerializeField] ToggleEvent m_OnValueChanged = new ToggleEvent();
        ToggleGroup m_Group;
        public Graphic graphic { get; set; }
        public ToggleTransition toggleTransition { get; set; } = ToggleTransition.Fade;
        public ToggleEvent onValueChanged { get => m_OnValueChanged ??= new ToggleEvent(); set => m_OnValueChanged = value; }
        public bool isOn { get => m_IsOn; set => Set(value, true); }
        public void SetIsOnWithoutNotify(bool value) => Set(value, false);
        public ToggleGroup group
        {
            get => m_Group;
            set
            {
                if (m_Group != null) m_Group.UnregisterToggle(this);
                m_Group = value;
                if (value != null) { value.RegisterToggle(this); if (m_IsOn) value.NotifyToggleOn(this); }
            }
        }
        internal void Set(bool value, bool send)
        {
            if (m_IsOn == value) return;
            // In a group that must keep one toggle on, the last one on cannot be switched off.
            if (!value && m_Group != null && !m_Group.allowSwitchOff && !m_Group.ActiveToggles().Any(t => t != this)) return;
            m_IsOn = value;
            if (value && m_Group != null) m_Group.NotifyToggleOn(this, send);
            if (graphic != null) graphic.canvasRenderer.SetAlpha(value ? 1 : 0);
            if (send) onValueChanged.Invoke(value);
        }
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable()) isOn = !isOn;
        }
        protected override void OnDisable() { if (m_Group != null) m_Group.UnregisterToggle(this); }
        protected override void OnEnable() { if (m_Group != null) m_Group.RegisterToggle(this); }
    }

    public class ToggleGroup : UIBehaviour
    {
        readonly List<Toggle> toggles = new List<Toggle>();
        public bool allowSwitchOff { get; set; }
        public void RegisterToggle(Toggle toggle) { if (!toggles.Contains(toggle)) toggles.Add(toggle); }
        public void UnregisterToggle(Toggle toggle) => toggles.Remove(toggle);
        /// <summary>
        /// Unity throws an ArgumentException for a toggle that is not in the group; this stub skips
        /// that check.
        /// </summary>
        public void NotifyToggleOn(Toggle toggle, bool sendCallback = true)
        {
            foreach (var t in toggles.ToArray()) if (t != toggle && t.isOn) t.Set(false, sendCallback);
        }
        public bool AnyTogglesOn() => toggles.Any(t => t.isOn);
        public IEnumerable<Toggle> ActiveToggles() => toggles.Where(t => t.isOn).ToArray();
        public void SetAllTogglesOff(bool sendCallback = true)
        {
            bool keep = allowSwitchOff; allowSwitchOff = true;
            foreach (var t in toggles.ToArray()) t.Set(false, sendCallback);
            allowSwitchOff = keep;
        }
    }

    public class Slider : Selectable
    {
        public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        [SerializeField] RectTransform m_FillRect, m_HandleRect;
        [SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();
        float m_Min, m_Max = 1, m_Value;
        bool m_Whole;
        public RectTransform fillRect { get => m_FillRect; set => m_FillRect = value; }
        public RectTransform handleRect { get => m_HandleRect; set => m_HandleRect = value; }
        public Direction direction { get; set; }
        public SliderEvent onValueChanged { get => m_OnValueChanged ??= new SliderEvent(); set => m_OnValueChanged = value; }
        public float minValue { get => m_Min; set { m_Min = value; Set(m_Value, true); } }
        public float maxValue { get => m_Max; set { m_Max = value; Set(m_Value, true); } }
        public bool wholeNumbers { get => m_Whole; set { m_Whole = value; Set(m_Value, true); } }
        public virtual float value { get => m_Value; set => Set(value, true); }
        public void SetValueWithoutNotify(float input) => Set(input, false);
        public float normalizedValue { get => Mathf.Approximately(m_Min, m_Max) ? 0 : Mathf.InverseLerp(m_Min, m_Max, value); set => this.value = Mathf.Lerp(m_Min, m_Max, value); }
        /// <summary>
        /// Unity's Slider also moves fillRect and handleRect to the new value; this stub only
        /// stores the value and sends the event.
        /// </summary>
        protected virtual void Set(float input, bool send)
        {
            float v = Mathf.Clamp(input, Math.Min(m_Min, m_Max), Math.Max(m_Min, m_Max));
            if (m_Whole) v = Mathf.Round(v);
            if (v == m_Value) return;
            m_Value = v;
            if (send) onValueChanged.Invoke(v);
        }
    }

    public class Scrollbar : Selectable
    {
        [Serializable] public class ScrollEvent : UnityEvent<float> { }
        [SerializeField] ScrollEvent m_OnValueChanged = new ScrollEvent();
        float m_Value, m_Size = 0.2f;
        public RectTransform handleRect { get; set; }
        public ScrollEvent onValueChanged { get => m_OnValueChanged ??= new ScrollEvent(); set => m_OnValueChanged = value; }
        public float size { get => m_Size; set => m_Size = Mathf.Clamp01(value); }
        public int numberOfSteps { get; set; }
        public float value
        {
            get => numberOfSteps > 1 ? Mathf.Round(m_Value * (numberOfSteps - 1)) / (numberOfSteps - 1) : m_Value;
            set { float v = Mathf.Clamp01(value); if (v == m_Value) return; m_Value = v; onValueChanged.Invoke(this.value); }
        }
    }

    public class InputField : Selectable
    {
        public enum ContentType { Standard, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [SerializeField] string m_Text = "";
        [SerializeField] OnChangeEvent m_OnValueChanged = new OnChangeEvent();
        [SerializeField] SubmitEvent m_OnEndEdit = new SubmitEvent();
        int m_Limit;
        public OnChangeEvent onValueChanged { get => m_OnValueChanged ??= new OnChangeEvent(); set => m_OnValueChanged = value; }
        public SubmitEvent onEndEdit { get => m_OnEndEdit ??= new SubmitEvent(); set => m_OnEndEdit = value; }
        public Text textComponent { get; set; }
        public Graphic placeholder { get; set; }
        public ContentType contentType { get; set; }
        public bool isFocused { get; private set; }
        public int characterLimit { get => m_Limit; set { m_Limit = Math.Max(0, value); text = m_Text; } }
        public string text { get => m_Text; set => SetText(value, true); }
        public void SetTextWithoutNotify(string input) => SetText(input, false);
        /// <summary>
        /// Unity's InputField also filters assigned text by the content type's character
        /// validation; here contentType filters nothing.
        /// </summary>
        void SetText(string input, bool send)
        {
            input = input ?? "";
            if (m_Limit > 0 && input.Length > m_Limit) input = input.Substring(0, m_Limit);
            if (textComponent != null) textComponent.text = input;
            if (input == m_Text) return;
            m_Text = input;
            if (send) onValueChanged.Invoke(input);
        }
        /// <summary>
        /// Unity focuses the field on its next update, so isFocused stays false until then; this
        /// stub sets it at once.
        /// </summary>
        public void ActivateInputField() => isFocused = true;
        public void DeactivateInputField() { if (!isFocused) return; isFocused = false; onEndEdit.Invoke(m_Text); }
    }

    public class ScrollRect : UIBehaviour
    {
        public enum MovementType { Unrestricted, Elastic, Clamped }
        [Serializable] public class ScrollRectEvent : UnityEvent<Vector2> { }
        [SerializeField] ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();
        Vector2 m_Pos = new Vector2(0, 1);
        public RectTransform content { get; set; }
        public RectTransform viewport { get; set; }
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public MovementType movementType { get; set; } = MovementType.Elastic;
        public bool inertia { get; set; } = true;
        public Vector2 velocity { get; set; }
        public ScrollRectEvent onValueChanged { get => m_OnValueChanged ??= new ScrollRectEvent(); set => m_OnValueChanged = value; }
        /// <summary>
        /// Unity derives normalizedPosition from the content and viewport bounds and moves the
        /// content when it is set; here it is a stored value, starting at (0, 1), that moves
        /// nothing.
        /// </summary>
        public Vector2 normalizedPosition { get => m_Pos; set { if (value == m_Pos) return; m_Pos = value; onValueChanged.Invoke(value); } }
        public float horizontalNormalizedPosition { get => m_Pos.x; set => normalizedPosition = new Vector2(value, m_Pos.y); }
        public float verticalNormalizedPosition { get => m_Pos.y; set => normalizedPosition = new Vector2(m_Pos.x, value); }
        public void StopMovement() => velocity = Vector2.zero;
    }
}
