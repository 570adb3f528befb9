// Stand-in for Unity UI's controls (Selectable, Button, Toggle, ToggleGroup, Slider, InputField,
// ScrollRect): their values and events, as the example's commands and the code set them. Setting a
// value through its property raises onValueChanged when the value changes, as in Unity. Selectables
// find their neighbours for the event system's moves by automatic navigation, from their positions.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour, ISelectHandler, IDeselectHandler
    {
        public bool interactable { get; set; } = true;

        /// <summary>Interactable, and so are the canvas groups above it.</summary>
        public virtual bool IsInteractable() => interactable && GetComponentsInParent<CanvasGroup>().All(g => g.interactable);
        public virtual void Select()
        {
            var es = EventSystem.current;
            if (es != null && !es.alreadySelecting) es.SetSelectedGameObject(gameObject);
        }
        public virtual void OnSelect(BaseEventData eventData) { }
        public virtual void OnDeselect(BaseEventData eventData) { }

        /// <summary>Automatic navigation (Unity's default): the active, interactable selectable nearest
        /// in that direction from this one's position, by Unity's score (the distance along the
        /// direction over the square of the distance).</summary>
        internal Selectable FindSelectable(Vector3 direction)
        {
            Selectable best = null;
            float bestScore = 0;
            foreach (var other in FindObjectsOfType<Selectable>())
            {
                var offset = other.transform.position - transform.position;
                float along = Vector3.Dot(direction, offset);
                if (other == this || !other.IsActive() || !other.IsInteractable() || along <= 0) continue;
                if (along / offset.sqrMagnitude > bestScore) { best = other; bestScore = along / offset.sqrMagnitude; }
            }
            return best;
        }

        /// <summary>The input module's move in that direction: the selectable to select (null: none).</summary>
        internal virtual Selectable Move(Vector3 direction) => FindSelectable(direction);
    }

    public class Button : Selectable, IPointerClickHandler, ISubmitHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        void Press() { if (IsActive() && IsInteractable()) onClick.Invoke(); }
        public virtual void OnPointerClick(PointerEventData eventData) => Press();
        public virtual void OnSubmit(BaseEventData eventData) => Press();
    }

    public class Toggle : Selectable, ISubmitHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        public ToggleGroup group;
        bool on;

        /// <summary>Turning a toggle on turns the others of its group off; the last one on in a
        /// group that does not allow switching off stays on.</summary>
        public bool isOn
        {
            get => on;
            set
            {
                var g = group != null && group.isActiveAndEnabled && IsActive() ? group : null;
                if (!value && g != null && !g.allowSwitchOff && on && !g.ActiveToggles().Any(t => t != this)) return;
                if (on == value) return;
                on = value;
                if (on && g != null) foreach (var t in g.ActiveToggles().Where(t => t != this).ToList()) t.isOn = false;
                onValueChanged.Invoke(on);
            }
        }

        /// <summary>A submit flips the toggle, as a click does.</summary>
        public virtual void OnSubmit(BaseEventData eventData) { if (IsActive() && IsInteractable()) isOn = !isOn; }
    }

    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff;

        /// <summary>The active toggles of this group that are on.</summary>
        public IEnumerable<Toggle> ActiveToggles() => FindObjectsOfType<Toggle>().Where(t => t.group == this && t.isOn && t.IsActive());

        /// <summary>Without switching off, its first active toggle is turned on when none is.</summary>
        protected override void Start()
        {
            var first = FindObjectsOfType<Toggle>().FirstOrDefault(t => t.group == this && t.IsActive());
            if (!allowSwitchOff && first != null && !ActiveToggles().Any()) first.isOn = true;
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        float min, max = 1, current;
        bool whole;

        public float minValue { get => min; set { min = value; this.value = current; } }
        public float maxValue { get => max; set { max = value; this.value = current; } }
        public bool wholeNumbers { get => whole; set { whole = value; this.value = current; } }
        /// <summary>Kept between minValue and maxValue, rounded when wholeNumbers.</summary>
        public float value
        {
            get => current;
            set
            {
                var v = Mathf.Clamp(value, min, max);
                if (whole) v = Mathf.Round(v);
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }

        /// <summary>A horizontal move steps the value (a tenth of the range, or 1 for whole numbers)
        /// instead of selecting.</summary>
        internal override Selectable Move(Vector3 direction)
        {
            if (direction.x == 0 || !IsActive() || !IsInteractable()) return base.Move(direction);
            value += direction.x * (whole ? 1 : (max - min) / 10);
            return null;
        }
    }

    public class InputField : Selectable
    {
        public class SubmitEvent : UnityEvent<string> { }
        public class OnChangeEvent : UnityEvent<string> { }
        public SubmitEvent onEndEdit = new SubmitEvent();
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        Graphic ph;
        Text tc;
        string current = "";

        /// <summary>The text component shows the text.</summary>
        public Text textComponent { get => tc ? tc : tc = Graphic.Child<Text>(this, "Text"); set => tc = value; }
        public string text
        {
            get => current;
            set
            {
                value ??= "";
                if (value == current) return;
                current = textComponent.text = value;
                onValueChanged.Invoke(value);
            }
        }
        public Graphic placeholder { get => ph ? ph : ph = Graphic.Child<Text>(this, "Placeholder"); set => ph = value; }
        public bool isFocused { get; private set; }
        public void ActivateInputField() => isFocused = true;
        public override void OnDeselect(BaseEventData eventData) => isFocused = false;
    }

    public class ScrollRect : UIBehaviour
    {
        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public Vector2 normalizedPosition { get; set; }
    }
}
