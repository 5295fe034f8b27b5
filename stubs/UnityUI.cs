// Stands in for Unity's UI: the uGUI components (Graphic, Image, Text, Button,
// VerticalLayoutGroup), CanvasGroup, UnityEvent with its UnityAction listeners, and the event
// system's pointer data and handler interfaces. Nothing is laid out or drawn; the host delivers
// clicks and drags by calling the handlers and onClick itself.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    /// <summary>A listener with no arguments.</summary>
    public delegate void UnityAction();

    /// <summary>A list of listeners that Invoke calls in the order they were added.</summary>
    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        // Removes one registration of call, if it has any.
        public void RemoveListener(UnityAction call)
        {
            listeners.Remove(call);
        }

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        // Calls the listeners registered when Invoke starts; changes they make to the list take
        // effect from the next Invoke.
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine
{
    /// <summary>
    /// Settings for a UI object and its children: alpha (fades them) and blocksRaycasts (whether
    /// they can be hit by the pointer). Both start at 1 or true.
    /// </summary>
    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;

        public bool blocksRaycasts { get; set; } = true;
    }
}

namespace UnityEngine.UI
{
    /// <summary>Base of the visible UI components; color starts white.</summary>
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
    }

    /// <summary>A UI picture.</summary>
    public class Image : Graphic
    {
        private Sprite replacement;

        public Sprite sprite { get; set; }

        // Shown instead of sprite while set. Reading it gives the sprite shown: the override
        // if there is one, else sprite.
        public Sprite overrideSprite
        {
            get { return replacement != null ? replacement : sprite; }
            set { replacement = value; }
        }
    }

    /// <summary>A UI label.</summary>
    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    /// <summary>
    /// A UI button. A click, delivered by the host, is onClick.Invoke().
    /// </summary>
    public class Button : Behaviour
    {
        /// <summary>The event type of onClick.</summary>
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    /// <summary>Stacks its children top to bottom, spacing units apart.</summary>
    public class VerticalLayoutGroup : Behaviour
    {
        public float spacing { get; set; }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Sends pointer input to UI objects. current is the event system enabled most recently
    /// (of those still enabled), or the one last assigned to it; null when there is none.
    /// A MonoBehaviour, as in Unity, so that the engine sends it OnEnable and OnDisable.
    /// </summary>
    public class EventSystem : MonoBehaviour
    {
        // Enabled event systems; the last one is current.
        private static readonly List<EventSystem> enabledSystems = new List<EventSystem>();

        public static EventSystem current
        {
            get
            {
                // One destroyed without being disabled first (or whose object was) is passed
                // over.
                for (int i = enabledSystems.Count - 1; i >= 0; i--)
                {
                    EventSystem system = enabledSystems[i];
                    if (system != null && system.gameObject != null)
                    {
                        return system;
                    }
                }
                return null;
            }
            set
            {
                // Setting null (or a destroyed one) is ignored.
                if (value == null)
                {
                    return;
                }
                Forget(value);
                enabledSystems.Add(value);
            }
        }

        // Sent by the engine when the component is enabled.
        private void OnEnable()
        {
            Forget(this);
            enabledSystems.Add(this);
        }

        // Sent by the engine when the component is disabled or destroyed.
        private void OnDisable()
        {
            Forget(this);
        }

        // Removes by reference: destroyed systems all compare equal to null, and so to each other.
        private static void Forget(EventSystem system)
        {
            enabledSystems.RemoveAll(entry => ReferenceEquals(entry, system));
        }
    }

    /// <summary>Base of the data passed to the event handlers.</summary>
    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    /// <summary>A pointer (mouse or touch) event, filled in by whoever sends it.</summary>
    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem)
            : base(eventSystem)
        {
        }

        // The object being dragged, during a drag and at its drop.
        public GameObject pointerDrag { get; set; }
    }

    /// <summary>Receives a press on its object.</summary>
    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    /// <summary>Receives the start of a drag of its object.</summary>
    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    /// <summary>Receives each move of the pointer while its object is dragged.</summary>
    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    /// <summary>Receives the end of a drag of its object.</summary>
    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    /// <summary>Receives a dragged object released over its object.</summary>
    public interface IDropHandler
    {
        void OnDrop(PointerEventData eventData);
    }
}
