// Stand-in for the Unity engine (UnityEngine): an animator whose states are named as its triggers,
// and the state behaviours the host attaches to those states.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        public int shortNameHash;
    }

    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        string state = "Idle";
        readonly List<(string state, StateMachineBehaviour behaviour)> behaviours = new List<(string, StateMachineBehaviour)>();

        public static int StringToHash(string name)
        {
            unchecked
            {
                int hash = (int)2166136261;
                foreach (char c in name) hash = (hash ^ c) * 16777619;
                return hash;
            }
        }

        /// <summary>Host handle: the behaviour gets OnStateEnter / OnStateExit for that state.</summary>
        public void AddBehaviour(string stateName, StateMachineBehaviour behaviour) { behaviours.Add((stateName, behaviour)); }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { shortNameHash = StringToHash(state) };
        }

        /// <summary>Moves to the state named as the trigger.</summary>
        public void SetTrigger(string name)
        {
            if (name == state) return;
            AnimatorStateInfo old = GetCurrentAnimatorStateInfo(0);
            foreach (var b in behaviours.Where(b => b.state == state).ToArray()) b.behaviour.OnStateExit(this, old, 0);
            state = name;
            foreach (var b in behaviours.Where(b => b.state == state).ToArray()) b.behaviour.OnStateEnter(this, GetCurrentAnimatorStateInfo(0), 0);
        }
    }
}
