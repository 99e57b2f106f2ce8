// Stands in for UnityEngine.Events (UnityAction delegates, UnityEvent, UnityEvent<T0>). Plain stand-in:
// listeners added in code are kept and called in order by Invoke, after the persistent (inspector) listeners that the
// host sets for the missing scene (AddPersistentListener: a target object and the name of its method without
// arguments); as in Unity, a copy made by Instantiate calls the copied target's method.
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

        /// <summary>The inspector listeners: target, method name and state.</summary>
        private readonly List<PersistentCall> persistentCalls = new List<PersistentCall>();

        /// <summary>Removes every listener added in code.</summary>
        public void RemoveAllListeners()
        {
            calls.Clear();
        }

        /// <summary>Host/stand-in API (not Unity's): an inspector listener that calls the target's method (no arguments).</summary>
        public void AddPersistentListener(Object target, string methodName)
        {
            persistentCalls.Add(new PersistentCall { target = target, methodName = methodName, state = UnityEventCallState.RuntimeOnly });
        }

        /// <summary>Number of inspector listeners.</summary>
        public int GetPersistentEventCount()
        {
            return persistentCalls.Count;
        }

        /// <summary>Turns an inspector listener on or off.</summary>
        public void SetPersistentListenerState(int index, UnityEventCallState state)
        {
            persistentCalls[index].state = state;
        }

        /// <summary>Calls the inspector listeners that are on.</summary>
        protected void InvokePersistent()
        {
            foreach (PersistentCall call in persistentCalls.ToArray())
            {
                if (call.state != UnityEventCallState.Off && call.target)
                {
                    call.target.GetType().GetMethod(call.methodName, System.Type.EmptyTypes).Invoke(call.target, null);
                }
            }
        }

        /// <summary>An inspector listener.</summary>
        private class PersistentCall
        {
            public Object target;
            public string methodName;
            public UnityEventCallState state;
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
            InvokePersistent();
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
            InvokePersistent();
            foreach (UnityAction<T0> call in calls.ToArray())
            {
                call(arg0);
            }
        }
    }
}
