// Stand-in for the Unity engine's Animator: bool parameters, and the state machine behaviours of its
// controller, which hear OnStateEnter when it enters a named state.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) => state == name;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        /// <summary>The behaviours that the controller's base layer holds.</summary>
        public readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;

        /// <summary>Enters the named state on the base layer.</summary>
        public void Play(string stateName)
        {
            foreach (StateMachineBehaviour b in behaviours.ToList())
                b.OnStateEnter(this, new AnimatorStateInfo { state = stateName }, 0);
        }
    }
}
