// Stand-in for Unity's UI event system (UnityEngine.EventSystems): the current EventSystem and its
// selection, which tells the deselected and the newly selected components; the event data and
// handler interfaces that the controls answer.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
    public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }
    public interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }
    public class PointerEventData : BaseEventData { public PointerEventData(EventSystem eventSystem) : base(eventSystem) { } }

    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake() { }
        protected virtual void OnEnable() { }
        protected virtual void Start() { }
        protected virtual void OnDisable() { }
        protected virtual void OnDestroy() { }
        public virtual bool IsActive() => isActiveAndEnabled;
    }

    public class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> systems = new List<EventSystem>();
        bool selecting;

        /// <summary>The first enabled EventSystem.</summary>
        public static EventSystem current => systems.FirstOrDefault();
        public GameObject currentSelectedGameObject { get; private set; }
        public bool alreadySelecting => selecting;

        protected override void OnEnable() => systems.Add(this);
        protected override void OnDisable() => systems.Remove(this);

        public void SetSelectedGameObject(GameObject selected)
        {
            if (selecting) { Debug.LogError("Attempting to select " + selected + " while already selecting an object."); return; }
            if (selected == currentSelectedGameObject) return;
            selecting = true;
            try
            {
                var data = new BaseEventData(this);
                foreach (var h in Handlers<IDeselectHandler>(currentSelectedGameObject)) h.OnDeselect(data);
                currentSelectedGameObject = selected;
                foreach (var h in Handlers<ISelectHandler>(selected)) h.OnSelect(data);
            }
            finally { selecting = false; }
        }

        /// <summary>The active, enabled components of go that handle T.</summary>
        internal static IEnumerable<T> Handlers<T>(GameObject go)
            => go == null ? Enumerable.Empty<T>() : go.GetComponents<T>().Where(h => !(h is Behaviour b) || b.isActiveAndEnabled);
    }
}
