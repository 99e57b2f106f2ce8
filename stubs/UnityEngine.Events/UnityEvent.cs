// Stands in for UnityEngine.Events (UnityAction delegates, UnityEvent, UnityEvent<T0>). Plain stand-in:
// listeners added in code are kept and called in order by Invoke; there are no persistent (inspector) listeners.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    /// <summary>A zero-argument callback.</summary>
    public delegate void UnityAction();

    /// <summary>A one-argument callback.</summary>
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>When a persistent listener is called.</summary>
    public enum UnityEventCallState
    {
        Off,
        RuntimeOnly
    }

    /// <summary>Common base of the events: the listener list.</summary>
    public abstract class UnityEventBase
    {
        /// <summary>Listeners added in code, in order.</summary>
        protected readonly List<System.Delegate> calls = new List<System.Delegate>();

        /// <summary>Removes every listener added in code.</summary>
        public void RemoveAllListeners()
        {
            calls.Clear();
        }

        /// <summary>Number of inspector listeners: none here, as no scene assets are loaded.</summary>
        public int GetPersistentEventCount()
        {
            return 0;
        }

        /// <summary>Turns an inspector listener on or off; there are none here.</summary>
        public void SetPersistentListenerState(int index, UnityEventCallState state)
        {
        }
    }

    /// <summary>An event without arguments.</summary>
    [System.Serializable]
    public class UnityEvent : UnityEventBase
    {
        /// <summary>Adds a listener.</summary>
        public void AddListener(UnityAction call)
        {
            calls.Add(call);
        }

        /// <summary>Removes the listener (every registration of it).</summary>
        public void RemoveListener(UnityAction call)
        {
            calls.RemoveAll(c => c.Equals(call));
        }

        /// <summary>Calls the listeners present when the call starts.</summary>
        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
            {
                call();
            }
        }
    }

    /// <summary>An event with one argument.</summary>
    [System.Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        /// <summary>Adds a listener.</summary>
        public void AddListener(UnityAction<T0> call)
        {
            calls.Add(call);
        }

        /// <summary>Removes the listener (every registration of it).</summary>
        public void RemoveListener(UnityAction<T0> call)
        {
            calls.RemoveAll(c => c.Equals(call));
        }

        /// <summary>Calls the listeners present when the call starts.</summary>
        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in calls.ToArray())
            {
                call(arg0);
            }
        }
    }
}
