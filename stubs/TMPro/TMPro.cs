// Stand-in for TextMesh Pro (TMPro): texts, font assets, input fields and dropdowns as plain state
// with their events (a dropdown shows its list of items on a submit); nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TMPro
{
    public enum TextAlignmentOptions { Left, Center, Right, Midline }

    public class TMP_FontAsset : ScriptableObject { }

    public abstract class TMP_Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
        public float fontSize { get; set; } = 36;
        public TMP_FontAsset font { get; set; }
        public TextAlignmentOptions alignment { get; set; }
        public bool isRightToLeftText { get; set; }
        public float alpha { get => color.a; set { var c = color; c.a = value; color = c; } }
    }
    public class TextMeshProUGUI : TMP_Text { }
    public class TextMeshPro : TMP_Text { }

    public class TMP_InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        string current = "";
        TMP_Text tc;

        /// <summary>The text component shows the text.</summary>
        public TMP_Text textComponent { get => tc ? tc : tc = Graphic.Child<TextMeshProUGUI>(this, "Text"); set => tc = value; }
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
        public bool isFocused { get; private set; }
        public void ActivateInputField() => isFocused = true;
        public override void OnDeselect(BaseEventData eventData) => isFocused = false;
    }

    public class TMP_Dropdown : Selectable, ISubmitHandler
    {
        [Serializable]
        public class OptionData
        {
            public string text;
            public Sprite image;
            public OptionData() { }
            public OptionData(string text) { this.text = text; }
            public OptionData(string text, Sprite image) { this.text = text; this.image = image; }
        }
        public class DropdownEvent : UnityEvent<int> { }
        public DropdownEvent onValueChanged = new DropdownEvent();
        List<OptionData> list = new List<OptionData>();
        int current;

        public List<OptionData> options { get => list; set => list = value; }
        /// <summary>The chosen option's index, kept within the options.</summary>
        public int value
        {
            get => current;
            set
            {
                var v = Mathf.Clamp(value, 0, Math.Max(0, list.Count - 1));
                if (v == current) return;
                current = v;
                onValueChanged.Invoke(v);
            }
        }
        public void AddOptions(List<OptionData> options) => list.AddRange(options);
        public void AddOptions(List<string> options) => list.AddRange(options.Select(o => new OptionData(o)));
        public void ClearOptions() { list.Clear(); current = 0; }

        GameObject shown;

        /// <summary>A submit shows the list, as a click does.</summary>
        public virtual void OnSubmit(BaseEventData eventData) { if (IsActive() && IsInteractable()) Show(); }

        /// <summary>As Unity's: an item toggle for each option under the dropdown, the chosen one on and
        /// selected, moves going up and down through the items; an item's submit picks its option and hides
        /// the list.</summary>
        public void Show()
        {
            if (shown != null || list.Count == 0) return;
            shown = new GameObject("Dropdown List");
            shown.transform.SetParent(transform, false);
            Item last = null;
            for (int i = 0; i < list.Count; i++)
            {
                var item = new GameObject("Item " + i + ": " + list[i].text).AddComponent<Item>();
                item.transform.SetParent(shown.transform, false);
                item.isOn = i == current;
                int index = i;
                item.onValueChanged.AddListener(_ => { value = index; Hide(); });
                if (last != null) (item.up, last.down) = (last, item);
                last = item;
            }
            shown.GetComponentsInChildren<Item>()[current].Select();
        }

        /// <summary>Hides the list and selects the dropdown.</summary>
        public void Hide()
        {
            if (shown == null) return;
            Destroy(shown);
            shown = null;
            Select();
        }

        class Item : Toggle
        {
            internal Item up, down;
            internal override Selectable Move(Vector3 direction) => direction.y > 0 ? up : direction.y < 0 ? down : null;
        }
    }
}
