// Stand-in for the Unity engine: an Animator that only keeps its current state and parameters, and calls its
// StateMachineBehaviours when the state changes. Nothing is animated.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		/// <summary>The current state's name ("" before any).</summary>
		public string state = "";
		Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour> ();

		/// <summary>Host: a behaviour of the controller's states.</summary>
		public void AddBehaviour (StateMachineBehaviour behaviour) { behaviours.Add (behaviour); }

		public void Play (string stateName) { Enter (stateName); }
		public void Play (string stateName, int layer, float normalizedTime) { Enter (stateName); }
		public void CrossFade (string stateName, float transitionDuration, int layer, float normalizedTime) { Enter (stateName); }
		/// <summary>Each trigger leads to the state of its name.</summary>
		public void SetTrigger (string name) { Enter (name); }
		public void SetBool (string name, bool value) { bools[name] = value; }
		public bool GetBool (string name) { return bools.TryGetValue (name, out bool v) && v; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layerIndex) { return new AnimatorStateInfo (state); }

		void Enter (string stateName)
		{
			if (stateName == state) return;
			AnimatorStateInfo old = new AnimatorStateInfo (state);
			state = stateName;
			foreach (StateMachineBehaviour b in behaviours.ToArray ()) b.OnStateExit (this, old, 0);
			foreach (StateMachineBehaviour b in behaviours.ToArray ()) b.OnStateEnter (this, new AnimatorStateInfo (stateName), 0);
		}

		internal override void Cloned ()
		{
			bools = new Dictionary<string, bool> (bools);
			behaviours = new List<StateMachineBehaviour> (behaviours);
		}
	}

	public struct AnimatorStateInfo
	{
		readonly string name;
		public AnimatorStateInfo (string name) { this.name = name; }
		public bool IsName (string name) { return name == this.name || name == "Base Layer." + this.name; }
	}

	public class StateMachineBehaviour
	{
		public virtual void OnStateEnter (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}
}
