// Stand-in for UnityEngine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour):
// the scene graph, components and their messages, run by Engine's frame loop; nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string _name;

        public virtual string name { get { return _name; } set { _name = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// Gives just the name here; Unity's ToString adds the type in parentheses after the name.
        /// </summary>
        public override string ToString() { return name; }

        public static void Destroy(Object obj, float t = 0f) { Engine.Destroy(obj, t); }
        public static void DontDestroyOnLoad(Object obj) { Engine.KeepOnLoad(obj); }

        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Engine.Clone(original, parent); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            Transform t = copy is GameObject g ? g.transform : ((Component)(Object)copy).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.SceneObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (type.IsInstanceOfType(c) && (!(c is Behaviour b) || b.enabled)) return c;
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool isAsset;
        internal bool keepOnLoad;
        private Transform _transform;

        /// <summary>
        /// Any string can be set as the tag here. Unity throws when a tag is not defined in the
        /// project's tag list, and its CompareTag reports such a tag as an error.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            _transform = new Transform();
            _transform.gameObject = this;
            components.Add(_transform);
            Engine.Register(this);
            foreach (Type t in types) AddComponent(t);
        }

        public Transform transform { get { return _transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfValue; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || isAsset || !activeSelfValue) return false;
                Transform p = _transform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            List<GameObject> before = SelfAndDescendants().Where(g => g.activeInHierarchy).ToList();
            activeSelfValue = value;
            if (value)
            {
                foreach (GameObject g in SelfAndDescendants().Where(g => g.activeInHierarchy).ToList()) Engine.Activate(g);
            }
            else
            {
                foreach (GameObject g in before) Engine.Deactivate(g);
            }
        }

        internal IEnumerable<GameObject> SelfAndDescendants()
        {
            yield return this;
            foreach (Transform c in _transform.children.ToList())
                foreach (GameObject g in c.gameObject.SelfAndDescendants()) yield return g;
        }

        public bool CompareTag(string t) { return tag == t; }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.type) == null) AddComponent(r.type);
            if (type == typeof(RectTransform) && !(_transform is RectTransform))
            {
                RectTransform rt = new RectTransform();
                rt.gameObject = this;
                rt.CopyFrom(_transform);
                components[components.IndexOf(_transform)] = rt;
                _transform = rt;
                return rt;
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            Engine.Added(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return SelfAndDescendants().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();
        }

        public static GameObject Find(string name)
        {
            return Engine.SceneObjects().FirstOrDefault(g => g.activeInHierarchy && (g.name == name || Engine.PathOf(g) == name || Engine.PathOf(g).EndsWith("/" + name)));
        }

        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.SceneObjects().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
        }

    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public bool CompareTag(string t) { return gameObject.tag == t; }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }

        internal bool awoken;

        // The engine's own components hook in here instead of by named messages.
        internal virtual void EngineAwake() { }
    }

    public class Behaviour : Component
    {
        [SerializeField] private bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (gameObject.activeInHierarchy && awoken) Engine.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }

        internal bool started;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
        public void StopAllCoroutines() { Engine.StopCoroutines(this); }
        public void Invoke(string method, float time) { Engine.AddInvoke(this, method, time, -1f); }
        public void InvokeRepeating(string method, float time, float repeatRate) { Engine.AddInvoke(this, method, time, repeatRate); }
        public void CancelInvoke() { Engine.CancelInvoke(this, null); }
        public void CancelInvoke(string method) { Engine.CancelInvoke(this, method); }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }
}
