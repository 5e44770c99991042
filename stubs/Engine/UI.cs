// Stand-in for the Unity engine's UI, event system and events (UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.Events).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        // Listeners the scene file holds (a target object and a method): copies of an object get them, pointed at the copy.
        internal List<(Object target, string method)> persistent = new List<(Object, string)>();

        public void AddPersistentListener(Object target, string method) { persistent.Add((target, method)); }
        protected void InvokePersistent(object[] args)
        {
            foreach (var (target, method) in persistent.ToList())
            {
                if (!target) continue;
                var m = target.GetType().GetMethods().First(x => x.Name == method && x.GetParameters().Length == args.Length);
                m.Invoke(target, args);
            }
        }
        internal UnityEventBase Copy(Func<Object, Object> remap)
        {
            var copy = (UnityEventBase)Activator.CreateInstance(GetType());
            copy.persistent = persistent.Select(p => (remap(p.target), p.method)).ToList();
            return copy;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveListener(UnityAction call) { listeners.Remove(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke()
        {
            foreach (var l in listeners.ToList()) l();
            InvokePersistent(new object[0]);
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke(T0 arg)
        {
            foreach (var l in listeners.ToList()) l(arg);
            InvokePersistent(new object[] { arg });
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 scrollDelta;
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IScrollHandler : IEventSystemHandler { void OnScroll(PointerEventData eventData); }

    public class EventSystem : UIBehaviour
    {
        static EventSystem instance;
        public static EventSystem current { get { return instance ? instance : null; } set { instance = value; } }
        public GameObject currentSelectedGameObject { get; private set; }
        void Awake() { current = this; }
        public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;
    using UnityEngine.EventSystems;

    public class Canvas : Behaviour { public static void ForceUpdateCanvases() { } }

    public class Graphic : UIBehaviour { public Color color = Color.white; }
    public class Text : Graphic { public string text = ""; public Font font; public int fontSize = 14; }
    public class Image : Graphic { public Sprite sprite; }

    public class Selectable : UIBehaviour
    {
        public static List<Selectable> allSelectables = new List<Selectable>();
        public bool interactable = true;
        /// <summary>
        /// Neighbours are taken from list order, unlike Unity, which picks them by screen position
        /// and navigation settings.
        /// </summary>
        public Selectable FindSelectableOnUp()
        {
            int i = allSelectables.IndexOf(this);
            return i > 0 ? allSelectables[i - 1] : null;
        }
        public Selectable FindSelectableOnDown()
        {
            int i = allSelectables.IndexOf(this);
            return i >= 0 && i + 1 < allSelectables.Count ? allSelectables[i + 1] : null;
        }
        public virtual void Select() { EventSystem.current?.SetSelectedGameObject(gameObject); }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        ToggleGroup toggleGroup;
        bool on;
        public ToggleGroup group
        {
            get { return toggleGroup; }
            set { toggleGroup = value; if (value != null && on) value.NotifyOn(this); }
        }
        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value) return;
                if (!value && toggleGroup != null && !toggleGroup.allowSwitchOff && toggleGroup.ActiveToggles().All(t => t == this)) return;
                on = value;
                if (value && toggleGroup != null) toggleGroup.NotifyOn(this);
                onValueChanged.Invoke(value);
            }
        }
        internal void SetOff() { if (!on) return; on = false; onValueChanged.Invoke(false); }
    }

    public class ToggleGroup : UIBehaviour
    {
        public bool allowSwitchOff;
        public IEnumerable<Toggle> ActiveToggles()
        {
            return Scene.AllComponents().OfType<Toggle>().Where(t => t.group == this && t.isOn).ToList();
        }
        internal void NotifyOn(Toggle toggle)
        {
            foreach (var t in Scene.AllComponents().OfType<Toggle>().Where(t => t.group == this && t != toggle).ToList()) t.SetOff();
        }
    }

    public class Dropdown : Selectable
    {
        public class DropdownEvent : UnityEvent<int> { }
        public class OptionData { public string text; public OptionData(string text) { this.text = text; } }
        public DropdownEvent onValueChanged = new DropdownEvent();
        public List<OptionData> options = new List<OptionData>();
        int current;
        public int value
        {
            get { return current; }
            // The value is not clamped to the option range, unlike Unity.
            set { if (current == value) return; current = value; onValueChanged.Invoke(value); }
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue;
        public float maxValue = 1f;
        float current;
        public float value
        {
            get { return current; }
            // The value is not clamped to minValue and maxValue, unlike Unity.
            set { if (current == value) return; current = value; onValueChanged.Invoke(value); }
        }
    }

    /// <summary>
    /// Scrollbar value is a plain field with no clamping or change event, unlike Unity.
    /// </summary>
    public class Scrollbar : Selectable { public float value; }

    public class InputField : Selectable, IPointerClickHandler
    {
        public class OnChangeEvent : UnityEvent<string> { }
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        string current = "";
        public string text
        {
            get { return current; }
            // As the engine: compared before null becomes "", so setting null on an empty field still fires.
            set { if (current == value) return; current = value ?? ""; onValueChanged.Invoke(current); }
        }
        public bool isFocused { get { return EventSystem.current != null && EventSystem.current.currentSelectedGameObject == gameObject; } }
        public void ActivateInputField() { Select(); }
        public void OnPointerClick(PointerEventData eventData) { Select(); }
    }

    public class ScrollRect : UIBehaviour, IScrollHandler
    {
        public Scrollbar horizontalScrollbar;
        public Scrollbar verticalScrollbar;
        public RectTransform content;
        public float verticalNormalizedPosition = 1f;
        protected virtual void Start() { }
        public virtual void OnScroll(PointerEventData data)
        {
            // Each scroll unit moves a fixed tenth of the range here, unlike Unity, which scales
            // it by scrollSensitivity and the content size.
            verticalNormalizedPosition = Math.Clamp(verticalNormalizedPosition + data.scrollDelta.y * 0.1f, 0f, 1f);
        }
    }
}
