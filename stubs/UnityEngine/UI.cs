// Stand-in for Unity's UI (UnityEngine.UI), UnityEvent and the EventSystem. Widgets keep the state the
// game sets; Host.Press (stand-in only) presses a button the way a tap would: only a button that is
// shown, enabled and interactable reacts, and it becomes the EventSystem's selected object.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        [SerializeField] List<Object> targets = new List<Object>();
        [SerializeField] List<string> methods = new List<string>();
        [SerializeField] List<string> arguments = new List<string>();
        [NonSerialized] readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        // Stand-in only: a call set in the inspector, which copies of the object keep.
        public void AddPersistentListener(Object target, string methodName, string argument = null)
        {
            targets.Add(target);
            methods.Add(methodName);
            arguments.Add(argument);
        }

        public void Invoke()
        {
            for (int i = 0; i < targets.Count; i++)
            {
                object[] args = arguments[i] == null ? new object[0] : new object[] { arguments[i] };
                MethodInfo m = targets[i].GetType().GetMethod(methods[i], BindingFlags.Instance | BindingFlags.Public, null, args.Length == 0 ? Type.EmptyTypes : new[] { typeof(string) }, null);
                if (m == null) throw new MissingMethodException(targets[i].GetType().Name, methods[i]);
                try
                {
                    m.Invoke(targets[i], args);
                }
                catch (TargetInvocationException e)
                {
                    // In this stub, an exception from an inspector-set call is reported and the
                    // remaining calls still run. In Unity it propagates out of Invoke and stops
                    // the rest.
                    Host.ReportError(e.InnerException, targets[i].GetType().Name + "." + methods[i]);
                }
            }
            foreach (UnityAction listener in listeners.ToArray()) listener();
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        [SerializeField] float fill = 1f;

        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }

    [Serializable]
    public struct SpriteState
    {
        public Sprite pressedSprite;
        public Sprite disabledSprite;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        public SpriteState spriteState;
    }

    public class Button : Selectable
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        [Serializable]
        public class ButtonClickedEvent : Events.UnityEvent { }
    }

    public class Slider : Selectable
    {
        [SerializeField] float max = 1f, current;

        public float maxValue { get { return max; } set { max = value; this.value = current; } }
        /// <summary>
        /// The lower bound is fixed at 0 here. Unity's Slider clamps between a settable minValue
        /// and maxValue.
        /// </summary>
        public float value { get { return current; } set { current = Mathf.Clamp(value, 0, max); } }
    }

    public class Scrollbar : Selectable
    {
        [SerializeField] float current;

        public float value { get { return current; } set { current = Mathf.Clamp01(value); } }
    }

    public class ScrollRect : Behaviour
    {
        public Scrollbar horizontalScrollbar;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        static EventSystem currentSystem;

        // Each scene gets its own, made when the first press needs it.
        public static EventSystem current
        {
            get
            {
                // Creates an EventSystem on first use. In Unity, EventSystem.current gives null
                // when no EventSystem exists.
                if (!currentSystem) currentSystem = new GameObject("EventSystem").AddComponent<EventSystem>();
                return currentSystem;
            }
        }

        public GameObject currentSelectedGameObject;
    }
}

namespace UnityEngine
{
    public static partial class Host
    {
        // Presses a button as a tap would; false when it can't be pressed.
        public static bool Press(Button button)
        {
            if (!button || !button.isActiveAndEnabled || !button.interactable) return false;
            EventSystem.current.currentSelectedGameObject = button.gameObject;
            try
            {
                button.onClick.Invoke();
            }
            catch (Exception e)
            {
                ReportError(e, button.name + " onClick");
            }
            return true;
        }
    }
}
