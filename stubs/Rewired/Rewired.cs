// Stand-in for Rewired (Guavaman's input system): players read actions by id. Three devices, a
// keyboard, a mouse and a joystick (an Xbox pad): the example presses an action for one frame
// (ReInput.Press) or holds an axis (ReInput.SetAxis) from one of them, or tells of other input from
// one (ReInput.Use), and that device is then the last active controller. Controller maps exist per
// player (keyboard and mouse, "Default"/"Default") but hold no element maps, as no input
// configuration is loaded.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rewired
{
    public enum ControllerType { Keyboard, Mouse, Joystick, Custom }
    public enum Pole { Positive, Negative }

    public static class ReInput
    {
        public static readonly PlayerHelper players = new PlayerHelper();
        public static readonly ControllerHelper controllers = new ControllerHelper();

        /// <summary>Presses an action of a player from a device; it is down during the next frame and up the frame after.</summary>
        public static void Press(int actionId, ControllerType device = ControllerType.Keyboard, int playerId = 0)
        {
            players.GetPlayer(playerId).pressed[actionId] = Time.frameCount;
            Use(device);
        }

        /// <summary>Holds an axis action of a player at a value from a device until it is set again.</summary>
        public static void SetAxis(int actionId, float value, ControllerType device = ControllerType.Keyboard, int playerId = 0)
        {
            players.GetPlayer(playerId).axes[actionId] = value;
            Use(device);
        }

        /// <summary>Input from a device (a key, a button, a move): it becomes the last active controller.</summary>
        public static void Use(ControllerType device)
            => controllers.last = device == ControllerType.Mouse ? controllers.mouse : device == ControllerType.Joystick ? controllers.joystick : controllers.keyboard;

        public sealed class PlayerHelper
        {
            // Index 0 is the system player, as in Rewired; players 0 to 3 follow.
            public readonly IList<Player> AllPlayers = Enumerable.Range(-1, 5).Select(i => new Player(i)).ToList();
            public Player GetPlayer(int playerId) => AllPlayers[playerId + 1];
        }

        public sealed class ControllerHelper
        {
            internal readonly Controller keyboard = new Controller(ControllerType.Keyboard, "Keyboard");
            internal readonly Controller mouse = new Controller(ControllerType.Mouse, "Mouse");
            internal readonly Controller joystick = new Controller(ControllerType.Joystick, "Xbox One Controller");
            internal Controller last;
            public Controller GetLastActiveController() => last;
        }
    }

    public class Controller
    {
        public readonly ControllerType type;
        public readonly string name;
        internal Controller(ControllerType type, string name) { this.type = type; this.name = name; }
    }

    public class Player
    {
        public readonly int id;
        internal readonly Dictionary<int, int> pressed = new Dictionary<int, int>();
        internal readonly Dictionary<int, float> axes = new Dictionary<int, float>();
        public readonly ControllerHelper controllers = new ControllerHelper();
        internal Player(int id) { this.id = id; }

        // A press made during frame N (or between N and N+1) is down in frame N+1 and up in N+2.
        bool PressedAgo(int actionId, int frames) => pressed.TryGetValue(actionId, out var f) && Time.frameCount == f + frames;
        public bool GetButtonDown(int actionId) => PressedAgo(actionId, 1);
        public bool GetButton(int actionId) => GetButtonDown(actionId) || GetAxis(actionId) != 0f;
        public bool GetButtonUp(int actionId) => PressedAgo(actionId, 2);
        public bool GetAnyButtonDown() => pressed.Keys.Any(GetButtonDown);
        public float GetAxis(int actionId) => axes.TryGetValue(actionId, out var v) && v != 0f ? v : GetButtonDown(actionId) ? 1f : 0f;
        public float GetAxisRaw(int actionId) => GetAxis(actionId);

        public sealed class ControllerHelper
        {
            public readonly MapHelper maps = new MapHelper();
            public sealed class MapHelper
            {
                readonly List<ControllerMap> all = new List<ControllerMap>
                {
                    new ControllerMap(ControllerType.Keyboard, "Default", "Default"),
                    new ControllerMap(ControllerType.Mouse, "Default", "Default"),
                };
                public ControllerMap GetMap(ControllerType type, int controllerId, string categoryName, string layoutName)
                    => all.FirstOrDefault(m => m.controllerType == type && m.categoryName == categoryName && m.layoutName == layoutName);
                public IEnumerable<ActionElementMap> ElementMapsWithAction(ControllerType type, int actionId, bool skipDisabledMaps)
                    => all.Where(m => m.controllerType == type && (m.enabled || !skipDisabledMaps))
                        .SelectMany(m => m.elementMaps).Where(a => a.actionId == actionId);
            }
        }
    }

    public class ControllerMap
    {
        public readonly ControllerType controllerType;
        public readonly string categoryName, layoutName;
        public bool enabled = true;
        internal readonly List<ActionElementMap> elementMaps = new List<ActionElementMap>();
        internal ControllerMap(ControllerType type, string category, string layout) { controllerType = type; categoryName = category; layoutName = layout; }
    }

    public class ActionElementMap
    {
        public int actionId;
        public Pole axisContribution;
        public KeyCode keyCode;
        public string elementIdentifierName;
    }

    /// <summary>The Rewired Input Manager that a scene holds; its presence is all that callers check.</summary>
    public class InputManager : MonoBehaviour { }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public sealed class ActionIdPropertyAttribute : PropertyAttribute
    {
        public readonly System.Type type;
        public ActionIdPropertyAttribute(System.Type type) { this.type = type; }
    }
}

namespace Rewired.Dev
{
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public sealed class ActionIdFieldInfoAttribute : System.Attribute
    {
        public string categoryName { get; set; }
        public string friendlyName { get; set; }
    }
}

namespace Rewired.ComponentControls
{
    /// <summary>The on-screen touch controller; keeps its settings.</summary>
    public class TouchController : MonoBehaviour
    {
        public Rewired.InputManager rewiredInputManager;
        public bool disableMouseInputWhenEnabled;
    }
}

namespace Rewired.UI
{
    // Rewired's UI namespace, which InputManager.cs imports; nothing in it is called.
    internal interface IMouseInputSource { }
}
