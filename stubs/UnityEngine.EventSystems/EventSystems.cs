// Stands in for UnityEngine.EventSystems: event data, the pointer handler interfaces and EventTrigger. Plain stand-in:
// there is no EventSystem; the host or a test raises pointer events by calling the handlers or EventTrigger.Fire.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    /// <summary>Data passed with a UI event.</summary>
    public class BaseEventData
    {
    }

    /// <summary>Data passed with a pointer event.</summary>
    public class PointerEventData : BaseEventData
    {
        /// <summary>Mouse buttons.</summary>
        public enum InputButton
        {
            Left,
            Right,
            Middle
        }

        /// <summary>The button of this event.</summary>
        public InputButton button { get; set; }
    }

    /// <summary>Kinds of events an EventTrigger entry answers.</summary>
    public enum EventTriggerType
    {
        PointerEnter,
        PointerExit,
        PointerDown,
        PointerUp
    }

    /// <summary>Receives pointer clicks.</summary>
    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    /// <summary>Receives the pointer entering.</summary>
    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    /// <summary>Receives the pointer leaving.</summary>
    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    /// <summary>Calls the callbacks of its entries for their event kinds.</summary>
    public class EventTrigger : MonoBehaviour
    {
        /// <summary>The callback event type of an entry.</summary>
        public class TriggerEvent : UnityEvent<BaseEventData>
        {
        }

        /// <summary>An event kind and its callback.</summary>
        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }

        /// <summary>The entries.</summary>
        public List<Entry> triggers { get; set; } = new List<Entry>();

        /// <summary>Stand-in only: raises an event of the given kind, invoking the callback of every matching entry.</summary>
        public void Fire(EventTriggerType type, BaseEventData data)
        {
            foreach (Entry entry in triggers.ToArray())
            {
                if (entry.eventID == type && entry.callback != null)
                {
                    entry.callback.Invoke(data);
                }
            }
        }
    }
}
