// Stand-in for Unity's engine core: Animator, AnimatorStateInfo, StateMachineBehaviour.
// Plain stand-in: no animation runs; Play enters the named state and calls OnStateEnter on the behaviours the host
// attached (AddBehaviour). What the missing controller asset held (AddState, defaultState) the host registers: the
// stand-in then enters the default state when the object is shown and the next state when a clip ends. An Animator
// without a registered controller enters the state of a trigger's name when the trigger is set.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Enters states by name; its controller's StateMachineBehaviours are attached by the host.</summary>
    public class Animator : Behaviour
    {
        static readonly List<Animator> waiting = new List<Animator>();
        static readonly List<Animator> controlled = new List<Animator>();
        List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        Dictionary<string, (float length, string next, (string trigger, string state)[] byTrigger)> states = new Dictionary<string, (float length, string next, (string trigger, string state)[] byTrigger)>();
        string defaultStateName;
        bool shown;
        float enteredAt;
        List<(string state, int layer)> pending = new List<(string state, int layer)>();
        HashSet<string> triggers = new HashSet<string>();
        string current = "";

        public RuntimeAnimatorController runtimeAnimatorController { get; set; } = new RuntimeAnimatorController();

        /// <summary>One layer.</summary>
        public int layerCount
        {
            get { return 1; }
        }

        /// <summary>No parameters are known without the controller asset.</summary>
        public AnimatorControllerParameter[] parameters
        {
            get { return new AnimatorControllerParameter[0]; }
        }

        /// <summary>Host/stand-in API (not Unity's): attaches a behaviour that the controller asset carried.</summary>
        public void AddBehaviour(StateMachineBehaviour behaviour)
        {
            behaviours.Add(behaviour);
        }

        /// <summary>
        /// Host/stand-in API (not Unity's): a state of the controller asset, its clip's length in seconds and where it
        /// leads when the clip ends: the state of the first trigger that is set (the trigger is used up), else next
        /// (null: it stays).
        /// </summary>
        public void AddState(string state, float length, string next, params (string trigger, string state)[] byTrigger)
        {
            states[state] = (length, next, byTrigger);
            if (!controlled.Contains(this))
            {
                controlled.Add(this);
            }
        }

        /// <summary>Host/stand-in API (not Unity's): the state entered each time the object is shown.</summary>
        public string defaultState
        {
            get { return defaultStateName; }
            set
            {
                defaultStateName = value;
                if (!controlled.Contains(this))
                {
                    controlled.Add(this);
                }
            }
        }

        /// <summary>The first attached behaviour of the type.</summary>
        public T GetBehaviour<T>() where T : StateMachineBehaviour
        {
            foreach (StateMachineBehaviour b in behaviours)
            {
                if (b is T t)
                {
                    return t;
                }
            }
            return null;
        }

        public void Play(string stateName)
        {
            Play(stateName, -1);
        }

        /// <summary>Enters the state at the Animator step of the frame (OnStateEnter on the behaviours); ignored while inactive or disabled.</summary>
        public void Play(string stateName, int layer)
        {
            if (!isActiveAndEnabled)
            {
                return;
            }
            pending.Add((stateName, layer < 0 ? 0 : layer));
            if (!waiting.Contains(this))
            {
                waiting.Add(this);
            }
        }

        /// <summary>Sets the trigger; without a registered controller the state of that name is entered at the frame's Animator step.</summary>
        public void SetTrigger(string name)
        {
            if (isActiveAndEnabled)
            {
                triggers.Add(name);
                if (states.Count == 0)
                {
                    Play(name, 0);
                }
            }
        }

        public void ResetTrigger(string name)
        {
            triggers.Remove(name);
            pending.RemoveAll(p => p.state == name);
        }

        /// <summary>True while a trigger of that name is set.</summary>
        public bool GetBool(string name)
        {
            return triggers.Contains(name);
        }

        /// <summary>Every state is assumed to exist.</summary>
        public bool HasState(int layerIndex, int stateID)
        {
            return true;
        }

        public static int StringToHash(string name)
        {
            unchecked
            {
                int h = (int)2166136261;
                foreach (char c in name)
                {
                    h = (h ^ c) * 16777619;
                }
                return h;
            }
        }

        /// <summary>The current state; its normalizedTime counts the state's clip (1 once over, or without a registered clip).</summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            float length = states.TryGetValue(current, out var state) ? state.length : 0f;
            return new AnimatorStateInfo(current, length > 0f ? (Time.time - enteredAt) / length : 1f);
        }

        internal override void AfterClone()
        {
            List<StateMachineBehaviour> copies = new List<StateMachineBehaviour>();
            foreach (StateMachineBehaviour b in behaviours)
            {
                copies.Add(Instantiate(b));
            }
            behaviours = copies;
            pending = new List<(string state, int layer)>();
            triggers = new HashSet<string>(triggers);
            shown = false;
            if (states.Count > 0 || defaultStateName != null)
            {
                controlled.Add(this);
            }
        }

        /// <summary>
        /// Each frame: a controlled animator just shown enters its default state (a request of this frame wins), one
        /// whose clip has ended enters the state it leads to; then enabled animators on active objects enter their
        /// requested states.
        /// </summary>
        internal static void StepAll()
        {
            controlled.RemoveAll(a => a == null);
            foreach (Animator a in controlled.ToArray())
            {
                bool was = a.shown;
                a.shown = a.isActiveAndEnabled;
                if (!a.shown)
                {
                    continue;
                }
                if (!was)
                {
                    if (a.defaultStateName != null && a.pending.Count == 0)
                    {
                        a.Play(a.defaultStateName, 0);
                    }
                }
                else if (a.pending.Count == 0 && a.states.TryGetValue(a.current, out var state) && Time.time - a.enteredAt >= state.length)
                {
                    string next = state.next;
                    foreach ((string trigger, string to) in state.byTrigger)
                    {
                        if (a.triggers.Remove(trigger))
                        {
                            next = to;
                            break;
                        }
                    }
                    if (next != null)
                    {
                        a.Play(next, 0);
                    }
                }
            }
            foreach (Animator a in waiting.ToArray())
            {
                waiting.Remove(a);
                if (!a.isActiveAndEnabled || a.pending.Count == 0)
                {
                    a.pending.Clear();
                    continue;
                }
                // As in Unity, the last request of the frame wins.
                (string state, int layer) = a.pending[a.pending.Count - 1];
                a.pending.Clear();
                a.current = state;
                a.enteredAt = Time.time;
                a.triggers.Remove(state);
                foreach (StateMachineBehaviour b in a.behaviours.ToArray())
                {
                    try
                    {
                        b.OnStateEnter(a, new AnimatorStateInfo(state), layer);
                    }
                    catch (System.Exception e)
                    {
                        Debug.Exception(e, b.GetType().Name + ".OnStateEnter");
                    }
                }
            }
        }
    }

    /// <summary>The state an Animator is in.</summary>
    public struct AnimatorStateInfo
    {
        readonly string state;

        internal AnimatorStateInfo(string state, float normalizedTime = 1f)
        {
            this.state = state;
            this.normalizedTime = normalizedTime;
        }

        /// <summary>How far the state's clip has played: 0 at its start, 1 at its end.</summary>
        public float normalizedTime { get; }

        /// <summary>True for the state's name or "Base Layer.name".</summary>
        public bool IsName(string name)
        {
            return state != null && (name == state || name == "Base Layer." + state);
        }
    }

    /// <summary>A script on an animator state.</summary>
    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    /// <summary>An animator parameter.</summary>
    public class AnimatorControllerParameter
    {
        public string name { get; set; }

        public AnimatorControllerParameterType type { get; set; }
    }

    public enum AnimatorControllerParameterType
    {
        Float = 1,
        Int = 3,
        Bool = 4,
        Trigger = 9
    }
}
