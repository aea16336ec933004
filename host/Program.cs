// The example that does the engine's part: it loads a scene through its builder, feeds the input
// that standard input asks for, runs the frames and prints what happens.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using DragonBones;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Every type in this assembly with a public static string field Name and a public static void
/// Build() acts as a scene builder and is registered under that name.
/// </summary>
public static class Host
{
    public static void Main(string[] args)
    {
        int seed = 1;
        string scene = "游戏入口";
        for (int i = 0; i < args.Length; i++)
        {
            // The value after --seed becomes the seed. Any other argument names the scene, and the
            // last one wins.
            if (args[i] == "--seed") seed = int.Parse(args[++i]);
            else scene = args[i];
        }
        Play(scene, Console.In, seed);
    }

    /// <summary>Runs commands from a fresh start and returns all that was printed (for the tests);
    /// before, when given, runs after the reset and ahead of the first scene.</summary>
    public static string Run(string scene, string commands, int seed = 1, Action before = null)
    {
        StringWriter output = new StringWriter();
        // Engine.Print writes into this buffer for the whole run. The finally block puts the
        // console back even when a command throws.
        Engine.Out = output;
        try
        {
            Play(scene, new StringReader(commands), seed, before);
        }
        finally
        {
            Engine.Out = Console.Out;
        }
        return output.ToString();
    }

    private static void Play(string scene, TextReader input, int seed, Action before = null)
    {
        // Order matters here. The engine is reset first, then the project's statics. The before
        // hook runs after both, so whatever it sets is not wiped.
        Engine.Reset(seed);
        ResetStatics();
        before?.Invoke();
        foreach (Type t in typeof(Host).Assembly.GetTypes())
        {
            FieldInfo name = t.GetField("Name", BindingFlags.Public | BindingFlags.Static);
            MethodInfo build = t.GetMethod("Build", BindingFlags.Public | BindingFlags.Static);
            // The cast and CreateDelegate throw if Name is not a string or Build takes arguments.
            // A later type with the same Name replaces an earlier one.
            if (name != null && build != null) Engine.Builders[(string)name.GetValue(null)] = (Action)build.CreateDelegate(typeof(Action));
        }
        Engine.StartScene(scene);
        Feed(input);
    }

    /// <summary>Carries out the commands, one a line, on the scene that runs (the tests too).</summary>
    public static void Feed(TextReader input)
    {
        string line;
        // Reading stops at end of input or as soon as the scene asks to quit. Lines after that are
        // left unread.
        while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
        {
            // Splitting into at most two parts keeps spaces inside the argument. For example, "tap
            // 1 2" gives "tap" and "1 2".
            string[] parts = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with # are skipped as comments.
            if (parts.Length == 0 || parts[0].StartsWith("#")) continue;
            Action command;
            // Only errors from reading the line are caught here. An exception thrown while the
            // command runs is not caught.
            try
            {
                command = Command(parts[0], parts.Length > 1 ? parts[1].Trim() : "");
            }
            catch (Exception ex) when (ex is FormatException || ex is ArgumentException || ex is IndexOutOfRangeException)
            {
                Engine.Print("[host] can't read: " + line);
                continue;
            }
            command();
        }
    }

    /// <summary>The project's statics start over as in a fresh process.</summary>
    private static void ResetStatics()
    {
        // Open generic types are skipped because their static fields cannot be set without type
        // arguments. Each type's own base classes in the same assembly are walked as well.
        foreach (Type t in typeof(MessageCenter).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
            for (Type b = t; b != null && b.Assembly == t.Assembly; b = b.BaseType)
            {
                // Const and readonly fields are kept. Every other static field goes back to its
                // default, and the static constructor then sets its initial values again.
                foreach (FieldInfo f in b.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                if (b.TypeInitializer != null) RunInitializer(b.TypeInitializer);
            }
    }

    /// <summary>Runs a static constructor again (reflection's Invoke does not run one twice).</summary>
    private static void RunInitializer(ConstructorInfo cctor)
    {
        // The last argument skips visibility checks so the dynamic method can call the type
        // initializer directly.
        DynamicMethod run = new DynamicMethod("cctor", null, Type.EmptyTypes, cctor.Module, true);
        ILGenerator il = run.GetILGenerator();
        il.Emit(OpCodes.Call, cctor);
        il.Emit(OpCodes.Ret);
        run.Invoke(null, null);
    }

    private static void Frames(float seconds)
    {
        // One second is 60 frames, rounded: "wait 0.5" runs 30 frames. Zero or less runs none. A
        // quit stops the loop early.
        for (int i = Mathf.RoundToInt(seconds * 60); i > 0 && !Engine.QuitRequested; i--) Engine.Frame();
    }

    private static Vector3 Point(string xy)
    {
        // The argument must hold at least two numbers, x and y. Fewer throws
        // IndexOutOfRangeException, which Feed reports as unreadable.
        string[] p = xy.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        return new Vector3(float.Parse(p[0]), float.Parse(p[1]), 0);
    }

    /// <summary>Puts the pointer on a world point.</summary>
    private static void Point(Vector3 world)
    {
        Camera cam = Camera.main;
        // Without a main camera, the world point is used as the screen point as it stands.
        Engine.SetPointer(cam == null ? (Vector2)world : (Vector2)cam.WorldToScreenPoint(world));
    }

    /// <summary>Reads a command line into what it does, so that only reading it can fail here.</summary>
    private static Action Command(string verb, string arg)
    {
        switch (verb)
        {
            case "wait":
                float seconds = float.Parse(arg);
                return () => Frames(seconds);
            case "tap":
                Vector3 tap = Point(arg);
                return () =>
                {
                    Point(tap);
                    Engine.Press();
                    Engine.Frame();
                    Engine.Release();
                    Engine.Frame();
                };
            case "down":
                Vector3 down = Point(arg);
                return () =>
                {
                    Point(down);
                    Engine.Press();
                    Engine.Frame();
                };
            case "move":
                Vector3 move = Point(arg);
                return () =>
                {
                    Point(move);
                    Engine.Frame();
                };
            case "up":
                // "up" releases wherever the pointer last was.
                return () =>
                {
                    Engine.Release();
                    Engine.Frame();
                };
            case "click":
                return () => Click(arg);
            case "key":
                // The key must be a KeyCode member name. An unknown name throws ArgumentException
                // and is reported as unreadable.
                KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), arg);
                return () =>
                {
                    Engine.PressKey(key);
                    Engine.Frame();
                };
            case "show":
                return () =>
                {
                    GameObject go = Find(arg);
                    Engine.Print(go == null ? "[host] no object " + arg : Describe(go));
                };
            default:
                // An unknown verb is not a reading error. It prints only when its turn comes to
                // run.
                return () => Engine.Print("[host] unknown command: " + verb);
        }
    }

    /// <summary>NAME, a path (Parent/Child) or NAME#N, the Nth active object of that name.</summary>
    public static GameObject Find(string name)
    {
        int n = 1;
        int hash = name.LastIndexOf('#');
        // A # at the start belongs to the name. A suffix that is not a number also leaves the
        // whole name, so "A#x" looks for "A#x".
        if (hash > 0 && int.TryParse(name.Substring(hash + 1), out n)) name = name.Substring(0, hash);
        else n = 1;
        // Matches the full path or its last segments, so both "Parent/Child" and "Child" find the
        // same object.
        GameObject[] all = Engine.SceneObjects().Where(g => Engine.PathOf(g) == name || Engine.PathOf(g).EndsWith("/" + name)).ToArray();
        GameObject[] active = all.Where(g => g.activeInHierarchy).ToArray();
        if (active.Length >= n) return active[n - 1];
        // A plain name with no active match falls back to the first inactive one. NAME#N with too
        // few active objects gives null.
        return n == 1 ? all.FirstOrDefault() : null;
    }

    private static void Click(string name)
    {
        GameObject go = Find(name);
        if (go == null || !go.activeInHierarchy)
        {
            Engine.Print("[host] no active object " + name);
            return;
        }
        // The pointer counts as over UI only for this press and release, and is cleared
        // afterwards.
        Engine.PointerOnUi(true);
        Engine.Press();
        // The click is delivered within the press frame. The release follows in a frame of its
        // own.
        Engine.Frame(() => Press(go, name));
        Engine.Release();
        Engine.Frame();
        Engine.PointerOnUi(false);
    }

    /// <summary>What the event system does with a press on that object.</summary>
    private static void Press(GameObject go, string name)
    {
        Button button = go.GetComponent<Button>();
        Toggle toggle = go.GetComponent<Toggle>();
        EventTrigger trigger = go.GetComponent<EventTrigger>();
        if (trigger != null)
        {
            // The trigger gets down, up and click in that order, sharing one event data.
            PointerEventData data = new PointerEventData(EventSystem.current);
            trigger.OnPointerDown(data);
            trigger.OnPointerUp(data);
            trigger.OnPointerClick(data);
        }
        if (button != null && button.interactable) button.onClick.Invoke();
        else if (toggle != null && toggle.interactable && !(toggle.isOn && toggle.group != null)) toggle.isOn = !toggle.isOn;
        else if (trigger == null) Engine.Print("[host] " + name + " takes no click");
    }

    /// <summary>
    /// Values still at their defaults are left out: scale one, rotation zero, a white material, and
    /// a fill of 1 or more.
    /// </summary>
    private static string Describe(GameObject go)
    {
        Transform t = go.transform;
        string s = Engine.PathOf(go) + ": " + (go.activeInHierarchy ? "active" : "inactive") + " pos=" + t.position;
        if (t.localScale != Vector3.one) s += " scale=" + t.localScale;
        if (t.eulerAngles != Vector3.zero) s += " rot=" + t.eulerAngles;
        SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
        if (sr != null) s += " sprite=" + Engine.AssetPath(sr.sprite) + " color=" + sr.color;
        Camera cam = go.GetComponent<Camera>();
        if (cam != null) s += " size=" + cam.orthographicSize.ToString("0.00");
        Renderer r = go.GetComponent<Renderer>();
        if (r != null && r.material.color != Color.white) s += " material=" + r.material.color;
        Image img = go.GetComponent<Image>();
        if (img != null) s += " image=" + Engine.AssetPath(img.sprite) + " color=" + img.color + (img.fillAmount < 1 ? " fill=" + img.fillAmount.ToString("0.00") : "");
        Text text = go.GetComponent<Text>();
        if (text != null) s += " text=\"" + text.text + "\" color=" + text.color;
        Toggle toggle = go.GetComponent<Toggle>();
        if (toggle != null) s += " isOn=" + toggle.isOn;
        Button button = go.GetComponent<Button>();
        if (button != null && !button.interactable) s += " not-interactable";
        UnityArmatureComponent bone = go.GetComponent<UnityArmatureComponent>();
        if (bone != null) s += " armature=" + bone.animation.lastAnimationName;
        UnityEngine.Animation anim = go.GetComponent<UnityEngine.Animation>();
        if (anim != null) s += " animation=" + anim.playing;
        Collider2D col = go.GetComponent<Collider2D>();
        if (col != null) s += " collider=" + (col.enabled ? "on" : "off");
        if (t.childCount > 0) s += " children=" + t.childCount;
        return s;
    }
}
