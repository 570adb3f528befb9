// Stand-in for Unity's UI event system (UnityEngine.EventSystems): the current EventSystem and its
// selection, which tells the deselected and the newly selected components; the event data and
// handler interfaces that the controls answer. The EventSystem does its input module's part
// (Unity's StandaloneInputModule) with the Rewired actions that it is given: move and submit.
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
        /// <summary>What the scene selects at the start.</summary>
        public GameObject firstSelectedGameObject;

        protected override void OnEnable() => systems.Add(this);
        protected override void OnDisable() => systems.Remove(this);
        protected override void Start() { if (firstSelectedGameObject != null) SetSelectedGameObject(firstSelectedGameObject); }

        /// <summary>The input module's axes and button (StandaloneInputModule names them; here they are
        /// player 0's Rewired actions, by id; -1: none) and its timing.</summary>
        public int horizontalAxis = -1, verticalAxis = -1, submitButton = -1;
        const float inputActionsPerSecond = 10, repeatDelay = 0.5f;
        float prevActionTime;
        Vector2 lastMoveVector;
        int consecutiveMoveCount;

        /// <summary>As StandaloneInputModule: a move past the dead zone (0.6) goes to the selected object
        /// in its main direction (most select their neighbour), at once and, while held, again after
        /// repeatDelay, then inputActionsPerSecond times a second; a submit goes to the selected object.</summary>
        void Update()
        {
            var player = Rewired.ReInput.players.GetPlayer(0);
            var move = new Vector2(horizontalAxis < 0 ? 0 : player.GetAxisRaw(horizontalAxis), verticalAxis < 0 ? 0 : player.GetAxisRaw(verticalAxis));
            bool similar = move.x * lastMoveVector.x + move.y * lastMoveVector.y > 0;
            if (move.sqrMagnitude < 0.36f) consecutiveMoveCount = 0;
            else if (Time.unscaledTime > prevActionTime + (similar && consecutiveMoveCount == 1 ? repeatDelay : 1 / inputActionsPerSecond))
            {
                var direction = Mathf.Abs(move.x) > Mathf.Abs(move.y) ? new Vector3(move.x > 0 ? 1 : -1, 0, 0) : new Vector3(0, move.y > 0 ? 1 : -1, 0);
                var next = Handlers<UI.Selectable>(currentSelectedGameObject).FirstOrDefault()?.Move(direction);
                if (next != null) SetSelectedGameObject(next.gameObject);
                consecutiveMoveCount = similar ? consecutiveMoveCount + 1 : 1;
                prevActionTime = Time.unscaledTime;
                lastMoveVector = move;
            }
            if (submitButton >= 0 && player.GetButtonDown(submitButton))
                foreach (var h in Handlers<ISubmitHandler>(currentSelectedGameObject).ToList()) h.OnSubmit(new BaseEventData(this));
        }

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
