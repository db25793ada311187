// Stand-in for the Unity engine API (UnityEngine): Animator and legacy Animation that record what they are told.
using System.Collections.Generic;

namespace UnityEngine
{
	public class RuntimeAnimatorController : Object { }

	public struct AnimatorStateInfo
	{
		internal int hash;
		internal float time;
		public int nameHash => hash;
		public float normalizedTime => time;
	}

	public class Animator : Behaviour
	{
		Dictionary<int, object> parameters = new Dictionary<int, object>();
		public float speed = 1f;
		public RuntimeAnimatorController runtimeAnimatorController;
		int state;
		float stateStart;
		public static int StringToHash(string name) { int h = 17; foreach (char c in name) h = h * 31 + c; return h; }
		T Get<T>(int id) => parameters.TryGetValue(id, out object v) && v is T t ? t : default(T);
		public void SetInteger(string name, int v) { parameters[StringToHash(name)] = v; }
		public void SetFloat(int id, float v) { parameters[id] = v; }
		public void SetBool(string name, bool v) { parameters[StringToHash(name)] = v; }
		public int GetInteger(string name) => Get<int>(StringToHash(name));
		public bool GetBool(string name) => Get<bool>(StringToHash(name));
		/// <summary>
		/// layer and normalizedTime are ignored; the state always starts at zero.
		/// </summary>
		public void Play(string name, int layer = -1, float normalizedTime = 0f) { state = StringToHash(name); stateStart = Time.time; }
		/// <summary>
		/// normalizedTime here is seconds since Play times speed, not a fraction of the state's
		/// length as in Unity.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo { hash = state, time = (Time.time - stateStart) * speed };
	}

	public class AnimationState
	{
		public float speed = 1f;
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public List<string> played = new List<string>();
		public AnimationState this[string name]
		{
			get { if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState(); return s; }
		}
		public bool Play(string name) { played.Add(name); return true; }
	}
}
