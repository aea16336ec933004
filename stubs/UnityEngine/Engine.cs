// Stand-in for the Unity player loop: object registry, messages, frames, fixed steps, coroutines,
// Invoke, Destroy, Instantiate, scene loading through builders the host registers, and the input
// the host feeds. Not part of Unity's API: the host drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>();
        public static System.IO.TextWriter Out = Console.Out;
        public static bool QuitRequested;
        public static string ActiveScene = "";

        private static readonly List<GameObject> _all = new List<GameObject>();
        private static readonly List<KeyValuePair<Object, float>> _timedDestroys = new List<KeyValuePair<Object, float>>();
        private static readonly List<Object> _pendingDestroys = new List<Object>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly List<InvokeCall> _invokes = new List<InvokeCall>();
        private static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();
        private static readonly HashSet<(Collider2D, Collider2D)> _contacts = new HashSet<(Collider2D, Collider2D)>();
        private static bool _loading;
        private static string _pendingScene;
        internal static AsyncOperation pendingAsync;
        internal static int frame;
        private static float _fixedAccum;
        private static GameObject _mouseTarget;

        internal static Vector3 mousePosition;
        internal static bool mouseHeld, mouseDown, mouseUp, pointerOnUi;
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        private class InvokeCall
        {
            public MonoBehaviour Owner;
            public string Method;
            public float Next;
            public float Repeat;
        }

        public static void Print(string line) { Out.WriteLine(line); }

        /// <summary>Where under Resources a loaded sprite came from, for the host's show.</summary>
        public static string AssetPath(Sprite s) { return s == null ? "none" : s.assetPath ?? s.name; }

        /// <summary>Destroys everything and puts the clock, input and settings back as at start-up.</summary>
        public static void Reset(int seed)
        {
            foreach (GameObject g in _all.ToList())
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            _all.Clear();
            _timedDestroys.Clear();
            _pendingDestroys.Clear();
            _coroutines.Clear();
            _invokes.Clear();
            _contacts.Clear();
            _pendingScene = null;
            pendingAsync = null;
            _mouseTarget = null;
            mouseHeld = mouseDown = mouseUp = pointerOnUi = false;
            keysDown.Clear();
            QuitRequested = false;
            frame = 0;
            _fixedAccum = 0;
            Time.ResetClock();
            PlayerPrefs.DeleteAll();
            Random.InitState(seed);
            Screen.orientation = ScreenOrientation.LandscapeLeft;
            ActiveScene = "";
        }

        // ---------- objects ----------

        internal static void Register(GameObject go) { _all.Add(go); }

        public static IEnumerable<GameObject> SceneObjects() { return _all.Where(g => !g.destroyed && !g.isAsset); }

        public static string PathOf(GameObject go)
        {
            Transform p = go.transform.parent;
            return p == null ? go.name : PathOf(p.gameObject) + "/" + go.name;
        }

        /// <summary>Turns a scene-built object into an asset (a prefab): outside the scene, never run,
        /// kept across loads; only its Instantiate copies live.</summary>
        public static void MakeAsset(GameObject go)
        {
            foreach (GameObject g in go.SelfAndDescendants()) g.isAsset = true;
        }

        internal static void Added(Component c)
        {
            if (!_loading && c.gameObject.activeInHierarchy) Wake(c);
        }

        private static void Wake(Component c)
        {
            if (c.destroyed) return;
            if (!c.awoken)
            {
                c.awoken = true;
                c.EngineAwake();
                Send(c, "Awake");
            }
            if (c is Behaviour b && b.enabled && !c.destroyed && c.gameObject.activeInHierarchy) Send(c, "OnEnable");
        }

        internal static void Activate(GameObject go)
        {
            if (_loading) return;
            foreach (Component c in go.components.ToList()) if (go.activeInHierarchy) Wake(c);
        }

        internal static void Deactivate(GameObject go)
        {
            if (_loading) return;
            foreach (Component c in go.components.ToList())
            {
                if (c is Behaviour b && b.awoken && b.enabled) Send(c, "OnDisable");
                if (c is MonoBehaviour m) StopCoroutines(m);
            }
        }

        internal static void ParentChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (now && !wasActive) foreach (GameObject g in go.SelfAndDescendants().Where(g => g.activeInHierarchy).ToList()) Activate(g);
            if (!now && wasActive) foreach (GameObject g in go.SelfAndDescendants().ToList()) Deactivate(g);
        }

        internal static void KeepOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj is null) return;
            if (t > 0) _timedDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
            else if (!_pendingDestroys.Contains(obj)) _pendingDestroys.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                List<GameObject> tree = go.SelfAndDescendants().ToList();
                foreach (GameObject g in tree)
                    if (g.activeInHierarchy) Deactivate(g);
                foreach (GameObject g in tree)
                    foreach (Component c in g.components.ToList())
                        if (c.awoken && c is Behaviour) Send(c, "OnDestroy");
                foreach (GameObject g in tree)
                {
                    g.destroyed = true;
                    foreach (Component c in g.components) c.destroyed = true;
                }
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                _all.RemoveAll(g => g.destroyed);
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b && b.awoken)
                {
                    if (b.enabled && c.gameObject.activeInHierarchy) Send(c, "OnDisable");
                    Send(c, "OnDestroy");
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        // ---------- messages ----------

        private static MethodInfo FindMethod(Type type, string name)
        {
            if (_methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name);
            _methods[(type, name)] = m;
            return m;
        }

        /// <summary>Calls a script message by its exact name, private too; an exception is printed
        /// and the frame goes on, as Unity does.</summary>
        public static void Send(Component c, string method, params object[] args)
        {
            if (!(c is MonoBehaviour) || c.destroyed) return;
            MethodInfo m = FindMethod(c.GetType(), method);
            if (m == null) return;
            try
            {
                object r = m.Invoke(c, m.GetParameters().Length == 0 ? null : args);
                if (r is IEnumerator e) StartCoroutine((MonoBehaviour)c, e);
            }
            catch (TargetInvocationException ex)
            {
                Print("[exception] " + c.GetType().Name + "." + method + ": " + ex.InnerException.GetType().Name + ": " + ex.InnerException.Message);
            }
        }

        private static List<Behaviour> Running()
        {
            List<Behaviour> list = new List<Behaviour>();
            foreach (GameObject g in SceneObjects().ToList())
                if (g.activeInHierarchy)
                    foreach (Component c in g.components)
                        if (c is Behaviour b && b.enabled && b.awoken) list.Add(b);
            return list;
        }

        private static void SendAll(List<Behaviour> list, string method)
        {
            foreach (Behaviour b in list)
                if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy && b.started) Send(b, method);
        }

        // ---------- coroutines and Invoke ----------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            _coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in _coroutines) if (co.owner == (object)owner) co.stopped = true;
        }

        private static void Step(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext())
                {
                    co.done = true;
                    return;
                }
            }
            catch (Exception ex)
            {
                co.done = true;
                Print("[exception] " + co.owner.GetType().Name + " coroutine: " + ex.GetType().Name + ": " + ex.Message);
                return;
            }
            co.yieldedFrame = frame;
            co.wait = co.routine.Current;
            if (co.wait is WaitForSeconds w) co.until = Time.time + w.seconds;
            if (co.wait is IEnumerator sub) co.wait = StartCoroutine(co.owner, sub);
        }

        private static bool Ready(Coroutine co)
        {
            switch (co.wait)
            {
                case WaitForSeconds _: return Time.time >= co.until - 1e-5f;
                case AsyncOperation op: return op.isDone;
                case Coroutine sub: return sub.done || sub.stopped;
                default: return frame > co.yieldedFrame;
            }
        }

        private static void StepCoroutines()
        {
            foreach (Coroutine co in _coroutines.ToList())
            {
                if (co.stopped || co.done) continue;
                if (co.owner == null || !co.owner.gameObject.activeInHierarchy)
                {
                    co.stopped = true;
                    continue;
                }
                if (Ready(co)) Step(co);
            }
            _coroutines.RemoveAll(c => c.stopped || c.done);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            _invokes.Add(new InvokeCall { Owner = owner, Method = method, Next = Time.time + time, Repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            _invokes.RemoveAll(i => i.Owner == (object)owner && (method == null || i.Method == method));
        }

        private static void RunInvokes()
        {
            foreach (InvokeCall call in _invokes.ToList())
            {
                if (!_invokes.Contains(call) || Time.time < call.Next - 1e-5f) continue;
                if (call.Owner == null)
                {
                    _invokes.Remove(call);
                    continue;
                }
                if (call.Repeat > 0) call.Next += call.Repeat;
                else _invokes.Remove(call);
                Send(call.Owner, call.Method);
            }
        }

        // ---------- Instantiate ----------

        internal static Object Clone(Object original, Transform parent)
        {
            GameObject src = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(src, null, map);
            copy.name = src.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in map.ToList())
                if (pair.Key is Component)
                    CopyFields(pair.Key, pair.Value, map);
            if (parent != null)
            {
                copy.transform.parentValue = parent;
                parent.children.Add(copy.transform);
            }
            if (!_loading)
                foreach (GameObject g in copy.SelfAndDescendants().ToList())
                    if (g.activeInHierarchy) Activate(g);
            return (Object)map[original];
        }

        private static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            bool loading = _loading;
            _loading = true;
            GameObject go = new GameObject(src.name);
            go.tag = src.tag;
            go.layer = src.layer;
            go.activeSelfValue = src.activeSelfValue;
            map[src] = go;
            foreach (Component c in src.components)
            {
                if (c is Transform)
                {
                    if (c is RectTransform) go.AddComponent<RectTransform>();
                    map[c] = go.transform;
                }
                else
                {
                    Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
                    nc.gameObject = go;
                    go.components.Add(nc);
                    map[c] = nc;
                }
            }
            _loading = loading;
            if (parent != null)
            {
                go.transform.parentValue = parent;
                parent.children.Add(go.transform);
            }
            foreach (Transform child in src.transform.children) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        private static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    object v = Copy(f.GetValue(src), map, out bool ok);
                    if (ok) f.SetValue(dst, v);
                }
            }
        }

        private static object Copy(object v, Dictionary<object, object> map, out bool ok)
        {
            ok = true;
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
            Type t = v.GetType();
            if (t.IsValueType || v is string) return v;
            if (v is Array a)
            {
                Array na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(Copy(a.GetValue(i), map, out _), i);
                return na;
            }
            if (v is IList list && t.IsGenericType)
            {
                IList nl = (IList)Activator.CreateInstance(t);
                foreach (object e in list) nl.Add(Copy(e, map, out _));
                return nl;
            }
            if (t.IsSerializable && !(v is Delegate))
            {
                object n = Activator.CreateInstance(t, true);
                CopyFields(v, n, map);
                return n;
            }
            ok = false;
            return null;
        }

        // ---------- scenes ----------

        internal static void RequestScene(string name) { _pendingScene = name; }

        private static void LoadNow(string name)
        {
            if (!Builders.TryGetValue(name, out Action build))
            {
                Print("[error] Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject g in SceneObjects().Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) DestroyNow(g);
            ActiveScene = name;
            Print("[scene] " + name);
            List<GameObject> before = _all.ToList();
            _loading = true;
            try
            {
                build();
            }
            finally
            {
                _loading = false;
            }
            foreach (GameObject g in SceneObjects().Except(before).ToList())
                if (g.activeInHierarchy) Activate(g);
            // What the new scene's Awake destroys is gone before any Start, as in Unity's load frame.
            DestroyPending();
        }

        private static void DestroyPending()
        {
            while (_pendingDestroys.Count > 0)
            {
                Object o = _pendingDestroys[0];
                _pendingDestroys.RemoveAt(0);
                DestroyNow(o);
            }
        }

        // ---------- the frame ----------

        public static void SetPointer(Vector2 screen) { mousePosition = new Vector3(screen.x, screen.y, 0); }
        public static void Press() { mouseHeld = true; mouseDown = true; }
        public static void Release() { mouseHeld = false; mouseUp = true; }
        public static void PressKey(KeyCode key) { keysDown.Add(key); }
        public static void PointerOnUi(bool on) { pointerOnUi = on; }

        /// <summary>Loads a scene at once, as the player does with the first scene.</summary>
        public static void StartScene(string name) { LoadNow(name); }

        /// <summary>Runs one frame; ui, when given, runs where the event system's Update does (a UI click).</summary>
        public static void Frame(Action ui = null)
        {
            frame++;
            Time.BeginFrame();
            RunStarts();
            _fixedAccum += Time.deltaTime;
            while (Time.fixedDeltaTime > 0 && _fixedAccum >= Time.fixedDeltaTime - 1e-6f)
            {
                _fixedAccum -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                SendAll(Running(), "FixedUpdate");
                Physics2D.Step();
                Time.inFixedStep = false;
            }
            MouseMessages();
            RunStarts();
            ui?.Invoke();
            SendAll(Running(), "Update");
            RunInvokes();
            StepCoroutines();
            SendAll(Running(), "LateUpdate");
            EndOfFrame();
            mouseDown = mouseUp = false;
            keysDown.Clear();
        }

        private static void RunStarts()
        {
            foreach (Behaviour b in Running())
            {
                if (b.started || b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy) continue;
                b.started = true;
                Send(b, "Start");
            }
        }

        /// <summary>
        /// Sends only OnMouseDown, OnMouseDrag and OnMouseUp, to the 2D collider hit at the press.
        /// Unity also sends OnMouseEnter, OnMouseOver, OnMouseExit and OnMouseUpAsButton, and hits
        /// 3D colliders as well.
        /// </summary>
        private static void MouseMessages()
        {
            if (mouseDown)
            {
                Camera cam = Camera.main;
                Collider2D hit = cam == null ? null : Physics2D.OverlapPoint(cam.ScreenToWorldPoint(mousePosition));
                _mouseTarget = hit == null ? null : hit.gameObject;
                if (_mouseTarget != null) foreach (Component c in _mouseTarget.components.ToList()) Send(c, "OnMouseDown");
            }
            else if (mouseHeld && _mouseTarget != null)
            {
                foreach (Component c in _mouseTarget.components.ToList()) Send(c, "OnMouseDrag");
            }
            if (mouseUp && _mouseTarget != null)
            {
                foreach (Component c in _mouseTarget.components.ToList()) Send(c, "OnMouseUp");
                _mouseTarget = null;
            }
        }

        private static void EndOfFrame()
        {
            foreach (KeyValuePair<Object, float> d in _timedDestroys.ToList())
            {
                if (Time.time < d.Value - 1e-5f) continue;
                _timedDestroys.Remove(d);
                DestroyNow(d.Key);
            }
            DestroyPending();
            // An allowed scene load completes at the end of the frame it is first seen in, whereas
            // Unity spreads an async load over later frames.
            if (pendingAsync != null)
            {
                if (pendingAsync.allowSceneActivation)
                {
                    AsyncOperation op = pendingAsync;
                    pendingAsync = null;
                    _pendingScene = null;
                    LoadNow(op.sceneName);
                    op.progress = 1f;
                    op.isDone = true;
                }
                else pendingAsync.progress = 0.9f;
            }
            if (_pendingScene != null)
            {
                string s = _pendingScene;
                _pendingScene = null;
                LoadNow(s);
            }
        }

        // ---------- physics ----------

        internal static IEnumerable<Collider2D> LiveColliders()
        {
            foreach (GameObject g in SceneObjects())
                if (g.activeInHierarchy)
                    foreach (Component c in g.components)
                        if (c is Collider2D col && col.enabled) yield return col;
        }

        internal static void Triggers()
        {
            List<Collider2D> cols = LiveColliders().ToList();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            // Every overlapping pair of enabled colliders on different objects gets
            // OnTriggerEnter2D and OnTriggerExit2D, whatever isTrigger says and with or without a
            // Rigidbody2D. Unity needs a trigger collider and a Rigidbody2D, and sends OnCollision
            // messages for solid contacts, which never happen here.
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                    if (cols[i].gameObject != cols[j].gameObject && cols[i].Overlaps(cols[j])) now.Add((cols[i], cols[j]));
            foreach ((Collider2D a, Collider2D b) in now.ToList())
            {
                if (_contacts.Contains((a, b))) continue;
                _contacts.Add((a, b));
                Notify(a, b, "OnTriggerEnter2D");
            }
            foreach ((Collider2D a, Collider2D b) in _contacts.ToList())
            {
                if (now.Contains((a, b))) continue;
                _contacts.Remove((a, b));
                Notify(a, b, "OnTriggerExit2D");
            }
        }

        private static void Notify(Collider2D a, Collider2D b, string message)
        {
            if (a != null && a.gameObject.activeInHierarchy) foreach (Component c in a.gameObject.components.ToList()) Send(c, message, b);
            if (b != null && b.gameObject.activeInHierarchy) foreach (Component c in b.gameObject.components.ToList()) Send(c, message, a);
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal float until;
        internal int yieldedFrame;
        internal bool stopped, done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        public bool allowSceneActivation = true;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }
}
