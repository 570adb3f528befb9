// The start: plays the engine's part. It builds each scene's objects when SceneManager loads it
// (Scenes.cs), loads the first scene, runs frames and reads typed commands from standard input:
//   call Type.Method [args]   what a button wired in a scene would call
//   set Type.field value      an input field's text, a dropdown's or slider's value, a toggle, a project setting
//   click Type[.field]|Name   a pointer click on that button (or toggle), or on the active object of that name
//   key KeyCode [device]      a key pressed for one frame
//   action RewiredActionName [device]  a Rewired action pressed for one frame
//   axis RewiredActionName v [device]  a Rewired axis held at v until set again
// device: keyboard (when none is named), mouse or joystick; it becomes Rewired's last active controller.
// Type[n] names the n-th instance (from 0) where a scene holds several.
//   wait seconds              runs frames for that long
//   show                      prints the active objects and their texts
//   quit
// Options: --user <uid>[:<email>] signs that user in (there is no login screen in the code),
//          --db <file> names the database's JSON file, --data <dir> the folder of PlayerPrefs and files.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            var value = args[i + 1];
            switch (args[i])
            {
                case "--user":
                    var parts = value.Split(':');
                    Firebase.Auth.FirebaseAuth.DefaultInstance.SignInAs(parts[0], parts.Length > 1 ? parts[1] : null);
                    break;
                case "--db": Firebase.Database.FirebaseDatabase.StorePath = value; break;
                case "--data": Application.persistentDataPath = value; break;
            }
        }
        // Uploads are kept beside the other files of the run (the folder's name is what the game looks for).
        Firebase.Storage.FirebaseStorage.StorageFolder = Path.Combine(Application.persistentDataPath, "firebasestorage");
        Scenes.Register();
        Engine.Start(Engine.Scenes[0]);
        Engine.Frame();
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            try { Run(line); }
            catch (Exception e) { Console.WriteLine("error: " + (e is TargetInvocationException t ? t.InnerException : e).Message); }
        }
        return 0;
    }

    static void Run(string line)
    {
        var words = line.Split(' ', 2);
        var rest = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "call": Engine.Frame(() => Call(rest)); break;
            case "set": Engine.Frame(() => Set(rest)); break;
            case "click": Engine.Frame(() => Click(rest)); break;
            case "key":
                var key = rest.Split(' ');
                Input.Press(Enum.Parse<KeyCode>(key[0]));
                Rewired.ReInput.Use(Device(key, 1));
                Engine.Frame();
                break;
            case "action":
                var action = rest.Split(' ');
                Rewired.ReInput.Press(ActionId(action[0]), Device(action, 1));
                Engine.Frame();
                break;
            case "axis":
                var axis = rest.Split(' ');
                Rewired.ReInput.SetAxis(ActionId(axis[0]), float.Parse(axis[1], CultureInfo.InvariantCulture), Device(axis, 2));
                Engine.Frame();
                break;
            case "wait":
                for (float t = 0; t < float.Parse(rest, CultureInfo.InvariantCulture) && !Engine.QuitRequested; t += Engine.FrameTime)
                    Engine.Frame();
                break;
            case "show": Show(); break;
            case "quit": Engine.QuitRequested = true; break;
            default: Console.WriteLine("error: unknown command " + words[0]); break;
        }
    }

    /// <summary>The device that words[i] names (keyboard, mouse or joystick); the keyboard when none is named.</summary>
    static Rewired.ControllerType Device(string[] words, int i)
        => words.Length > i ? Enum.Parse<Rewired.ControllerType>(words[i], true) : Rewired.ControllerType.Keyboard;

    static int ActionId(string name)
    {
        var field = typeof(RewiredConsts.Action).GetField(name, BindingFlags.Public | BindingFlags.Static)
            ?? throw new ArgumentException("no Rewired action " + name);
        return System.Convert.ToInt32(field.GetValue(null));
    }

    /// <summary>Public members of any type; non-public ones only of the game's own types.</summary>
    static BindingFlags Reach(Type type, BindingFlags kinds)
        => kinds | BindingFlags.Public | (type.Assembly == typeof(GameManager).Assembly ? BindingFlags.NonPublic : 0);

    /// <summary>Refuses what would pass a purchase check: PlayerPrefs writes (the saved unlocks) and GameManager's access state.</summary>
    static void Refuse(Type type, string name)
    {
        if (type == typeof(PlayerPrefs) && !name.StartsWith("Get") || type == typeof(GameManager) && new[] { "set_UserType", "UserType", "userType", "canUseShopify" }.Contains(name))
            throw new InvalidOperationException(type.Name + "." + name + " is not the player's to change");
    }

    static Type FindType(string name)
        => new[] { typeof(GameManager).Assembly, typeof(Engine).Assembly }.SelectMany(a => a.GetTypes())
            .FirstOrDefault(t => t.FullName == name || t.Name == name) ?? throw new ArgumentException("no type " + name);

    /// <summary>The scene's instance of a component type: the active one first, else an inactive one.</summary>
    static object Instance(Type type, int n = 0)
        => UnityEngine.Object.FindObjectsOfType(type).Skip(n).FirstOrDefault() ?? Engine.FindAll(type).Skip(n).FirstOrDefault() ?? Setting(type) ?? throw new ArgumentException("no " + type.Name + " in the scene");

    /// <summary>The project settings asset, or the settings asset of that type that it holds (ProjectScenes, ...).</summary>
    static object Setting(Type type)
        => type == typeof(ProjectSettings) ? GameManager.ProjectSettings
            : typeof(ProjectSettings).GetFields().FirstOrDefault(f => f.FieldType == type && typeof(ScriptableObject).IsAssignableFrom(type))?.GetValue(GameManager.ProjectSettings);

    /// <summary>The instance that "Type" or "Type[n]" (the n-th, from 0) names.</summary>
    static Func<object> Instance(string name, out Type type)
    {
        var m = System.Text.RegularExpressions.Regex.Match(name, @"^(.*?)(?:\[(\d+)\])?$");
        var t = type = FindType(m.Groups[1].Value);
        return () => Instance(t, m.Groups[2].Success ? int.Parse(m.Groups[2].Value) : 0);
    }

    /// <summary>Selects and clicks the button (or flips the toggle) in a field of an instance, on the instance's object,
    /// or on the active object of that name.</summary>
    static void Click(string text)
    {
        int dot = text.LastIndexOf('.');
        Type type = null;
        var owner = dot < 0 && GameObject.Find(text) is GameObject named ? named.transform : Instance(dot < 0 ? text : text.Substring(0, dot), out type)();
        var target = (Component)(dot < 0 ? owner : type.GetField(text.Substring(dot + 1), Reach(type, BindingFlags.Instance)).GetValue(owner));
        if (target.GetComponent<UnityEngine.UI.Toggle>() is UnityEngine.UI.Toggle toggle) toggle.isOn = !toggle.isOn;
        else
        {
            UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(target.gameObject); // the press selects it, as a pointer does
            target.GetComponent<UnityEngine.UI.Button>().OnPointerClick(null);
        }
    }

    static void Call(string text)
    {
        var parts = text.Split(' ', 2);
        int dot = parts[0].LastIndexOf('.');
        var target = Instance(parts[0].Substring(0, dot), out var type);
        var name = parts[0].Substring(dot + 1);
        Refuse(type, name);
        var args = parts.Length > 1 ? Words(parts[1]) : new string[0];
        var method = type.GetMethods(Reach(type, BindingFlags.Instance | BindingFlags.Static))
            .FirstOrDefault(m => m.Name == name && m.GetParameters().Count(p => !p.IsOptional) <= args.Length && m.GetParameters().Length >= args.Length)
            ?? throw new ArgumentException("no method " + parts[0] + " taking " + args.Length + " arguments");
        var values = method.GetParameters().Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType) : p.DefaultValue).ToArray();
        var result = method.Invoke(method.IsStatic ? null : target(), values);
        if (result is System.Collections.IEnumerator routine && !method.IsStatic) ((MonoBehaviour)target()).StartCoroutine(routine);
        else if (result is System.Collections.IEnumerable list && !(result is string))
            Console.WriteLine(string.Join(", ", list.Cast<object>()));
        else if (method.ReturnType != typeof(void)) Console.WriteLine(result);
    }

    /// <summary>Splits arguments at spaces; "quoted words" stay one argument.</summary>
    static string[] Words(string text)
        => System.Text.RegularExpressions.Regex.Matches(text, "\"([^\"]*)\"|(\\S+)")
            .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToArray();

    static object Convert(string text, Type type)
    {
        if (type == typeof(string)) return text;
        if (type.IsEnum) return Enum.Parse(type, text);
        if (type == typeof(Vector3)) { var v = text.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray(); return new Vector3(v[0], v[1], v[2]); }
        return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    /// <summary>Sets a field as the player would: the text of an input field, the value of a dropdown or
    /// slider, the state of a toggle; a plain field gets the value itself.</summary>
    static void Set(string text)
    {
        var parts = text.Split(' ', 2);
        int dot = parts[0].LastIndexOf('.');
        var target = Instance(parts[0].Substring(0, dot), out var type);
        var name = parts[0].Substring(dot + 1);
        var value = parts.Length > 1 ? parts[1] : "";
        Refuse(type, name);
        var all = Reach(type, BindingFlags.Instance | BindingFlags.Static);
        var field = type.GetField(name, all);
        var property = field == null ? type.GetProperty(name, all) : null;
        var memberType = field?.FieldType ?? property?.PropertyType ?? throw new ArgumentException("no field " + parts[0]);
        bool isStatic = field?.IsStatic ?? property.GetGetMethod(true).IsStatic;
        var owner = isStatic ? null : target();
        var current = field != null ? field.GetValue(owner) : property.GetValue(owner);
        var inner = current == null ? null : memberType.GetProperty(
            current is UnityEngine.UI.Toggle ? "isOn" : current is UnityEngine.UI.Slider || current is TMPro.TMP_Dropdown ? "value" : "text");
        if (current is Component && inner != null) inner.SetValue(current, Convert(value, inner.PropertyType));
        else if (field != null) field.SetValue(owner, Convert(value, memberType));
        else property.SetValue(owner, Convert(value, memberType));
    }

    /// <summary>Prints the active objects, indented by depth, with the texts that they show.</summary>
    public static void Show()
    {
        void Walk(Transform t, int depth)
        {
            if (!t.gameObject.activeInHierarchy) return;
            var texts = t.GetComponents<Component>().Select(c => c is UnityEngine.UI.Text ui ? ui.text : c is TMPro.TMP_Text tmp ? tmp.text
                : c is UnityEngine.UI.InputField input ? input.text : c is TMPro.TMP_InputField tin ? tin.text : null)
                .Where(s => !string.IsNullOrEmpty(s));
            Console.WriteLine(new string(' ', depth * 2) + t.name + string.Concat(texts.Select(s => " \"" + s + "\"")));
            foreach (Transform child in t) Walk(child, depth + 1);
        }
        foreach (var root in UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects()
                     .Concat(Engine.Roots().Where(g => g.scene.name == "DontDestroyOnLoad")))
            Walk(root.transform, 0);
    }
}
