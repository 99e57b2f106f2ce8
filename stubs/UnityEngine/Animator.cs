// Stand-in for Unity's engine core: Animator, AnimatorStateInfo, StateMachineBehaviour.
// Plain stand-in: no animation runs; Play/SetTrigger enter the named state and call OnStateEnter on the
// behaviours the host attached (AddBehaviour), as the missing controller asset would.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Enters states by name; its controller's StateMachineBehaviours are attached by the host.</summary>
    public class Animator : Behaviour
    {
        static readonly List<Animator> waiting = new List<Animator>();
        List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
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

        /// <summary>Sets the trigger; the state of that name is entered at the frame's Animator step.</summary>
        public void SetTrigger(string name)
        {
            if (isActiveAndEnabled)
            {
                triggers.Add(name);
                Play(name, 0);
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

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(current);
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
        }

        /// <summary>Each frame: enabled animators on active objects enter their requested states.</summary>
        internal static void StepAll()
        {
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

        internal AnimatorStateInfo(string state)
        {
            this.state = state;
        }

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
