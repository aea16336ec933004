// Stand-in for UnityEngine.Events, UnityEngine.UI and UnityEngine.EventSystems: events with the
// listeners a scene's inspector wires (persistent, copied by Instantiate) and those code adds,
// the UI components' state, and the pointer-over-UI flag that the host's click sets.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>A listener set in the inspector: a method by name on a target, with an optional fixed argument.</summary>
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public object argument;
        public bool hasArgument;

        internal void Invoke(object dynamicArg, bool hasDynamic)
        {
            if (target == null) return;
            MethodInfo m = null;
            for (Type t = target.GetType(); t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == methodName);
            object[] args = m.GetParameters().Length == 0 ? null : new[] { hasArgument ? argument : dynamicArg };
            Run(target.GetType().Name + "." + methodName, m, target, args);
        }

        /// <summary>Runs a listener's method; its exception is printed as name's and the frame goes on, as Unity does.</summary>
        internal static void Run(string name, MethodInfo m, object target, object[] args)
        {
            try
            {
                m.Invoke(target, args);
            }
            catch (TargetInvocationException ex)
            {
                Engine.Print("[exception] " + name + ": " + ex.InnerException.GetType().Name + ": " + ex.InnerException.Message);
            }
        }
    }

    [Serializable]
    public class UnityEventBase
    {
        [SerializeField] internal List<PersistentCall> persistentCalls = new List<PersistentCall>();

        /// <summary>What the inspector does when a method is dragged onto the event.</summary>
        public void AddPersistentListener(Object target, string methodName)
        {
            persistentCalls.Add(new PersistentCall { target = target, methodName = methodName });
        }

        public void AddPersistentListener(Object target, string methodName, object argument)
        {
            persistentCalls.Add(new PersistentCall { target = target, methodName = methodName, argument = argument, hasArgument = true });
        }

        /// <summary>Runs a listener added in code as a persistent one is run.</summary>
        protected static void Call(Delegate listener, params object[] args)
        {
            PersistentCall.Run(listener.Method.DeclaringType.Name + "." + listener.Method.Name, listener.Method, listener.Target, args);
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { _listeners.Add(call); }

        public void Invoke()
        {
            foreach (PersistentCall p in persistentCalls.ToList()) p.Invoke(null, false);
            foreach (UnityAction a in _listeners.ToList()) Call(a);
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        private readonly List<UnityAction<T0>> _listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { _listeners.Add(call); }

        public void Invoke(T0 arg)
        {
            foreach (PersistentCall p in persistentCalls.ToList()) p.Invoke(arg, true);
            foreach (UnityAction<T0> a in _listeners.ToList()) Call(a, arg);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }

    public class BaseEventData
    {
        /// <summary>
        /// The event system passed in is dropped; Unity's event data keeps it.
        /// </summary>
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public class EventSystem : UIBehaviour
    {
        private static EventSystem _current;

        public static EventSystem current
        {
            get
            {
                if (_current == null) _current = FindObjectOfType<EventSystem>();
                return _current;
            }
        }

        /// <summary>True while the host's pointer is on a UI element (its click).</summary>
        public bool IsPointerOverGameObject() { return Engine.pointerOnUi; }
    }

    public class BaseInputModule : UIBehaviour { }
    public class StandaloneInputModule : BaseInputModule { }

    public class EventTrigger : MonoBehaviour
    {
        /// <summary>
        /// These handlers are empty here; Unity's EventTrigger runs the matching entries of its
        /// triggers list.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData) { }
        public virtual void OnPointerDown(PointerEventData eventData) { }
        public virtual void OnPointerEnter(PointerEventData eventData) { }
        public virtual void OnPointerExit(PointerEventData eventData) { }
        public virtual void OnPointerUp(PointerEventData eventData) { }
        public virtual void OnSelect(BaseEventData eventData) { }
        public virtual void OnUpdateSelected(BaseEventData eventData) { }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;
    using UnityEngine.EventSystems;

    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return GetComponent<RectTransform>(); } }
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;

        public void SetNativeSize()
        {
            RectTransform rt = rectTransform;
            if (sprite != null && rt != null) rt.sizeDelta = sprite.rect.size;
        }
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        public Image image { get { return GetComponent<Image>(); } }
    }

    public class Button : Selectable
    {
        [Serializable]
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool> { }

        public ToggleEvent onValueChanged = new ToggleEvent();
        public ToggleGroup group;
        [SerializeField] private bool _isOn = true;

        /// <summary>Setting a new value fires onValueChanged, as Unity's does; a toggle in a group turns
        /// the others off.</summary>
        public bool isOn
        {
            get { return _isOn; }
            set
            {
                // Switching off always takes effect here. Unity's group, whose allowSwitchOff is
                // false by default, keeps its last toggle on.
                if (_isOn == value) return;
                _isOn = value;
                if (value && group != null)
                    foreach (Toggle t in FindObjectsOfType<Toggle>())
                        if (t != this && t.group == group) t.isOn = false;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class ToggleGroup : UIBehaviour { }

    public class CanvasScaler : UIBehaviour
    {
        public Vector2 referenceResolution = new Vector2(800, 600);
    }

    public class Canvas : Behaviour { }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content;
    }
}
