// Stand-in for the Unity engine API (UnityEngine): objects, game objects, components, behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string _name;
		public virtual string name { get { return _name; } set { _name = value; } }
		public static implicit operator bool(Object o) => !IsNull(o);
		/// <summary>
		/// Like Unity's, a destroyed object compares equal to null and converts to false even while
		/// the C# reference is still held.
		/// </summary>
		static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator ==(Object a, Object b) { bool an = IsNull(a), bn = IsNull(b); return an || bn ? an && bn : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name + " (" + GetType().Name + ")";

		public static void Destroy(Object o) { Destroy(o, 0f); }
		public static void Destroy(Object o, float t) { if (!IsNull(o)) EngineLoop.pending.Add(new KeyValuePair<Object, float>(o, Time.time + t)); }
		public static void DestroyObject(Object o, float t = 0f) { Destroy(o, t); }
		public static void DestroyImmediate(Object o) { EngineLoop.Kill(o); }
		public static T[] FindObjectsOfType<T>() where T : Object => EngineLoop.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps).OfType<T>().ToArray();

		public static Object Instantiate(Object original) => EngineLoop.Clone(original);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object o = EngineLoop.Clone(original);
			Transform t = o is GameObject g ? g.transform : (o as Component)?.transform;
			if (t != null) { t.position = position; t.rotation = rotation; }
			return o;
		}
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }
		internal object Copy() => MemberwiseClone();
	}

	public class GameObject : Object
	{
		internal List<Component> comps = new List<Component>();
		internal bool inScene;
		bool _active = true;
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			Transform t = new Transform();
			t.gameObject = this;
			comps.Add(t);
			inScene = true;
			EngineLoop.objects.Add(this);
		}

		public Transform transform => (Transform)comps[0];
		public bool activeSelf => _active;
		public bool activeInHierarchy => _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			if (value == _active || destroyed) return;
			var tree = transform.GetComponentsInChildren<Transform>(true).Select(t => t.gameObject).ToList();
			var was = tree.Select(g => g.activeInHierarchy).ToList();
			_active = value;
			for (int i = 0; i < tree.Count; i++)
			{
				GameObject g = tree[i];
				if (!g.inScene || g.activeInHierarchy == was[i]) continue;
				foreach (Component c in g.comps.ToArray())
				{
					if (value) EngineLoop.Wake(c);
					else if (c is Behaviour b)
					{
						if (b.enabled) EngineLoop.Call(b, "OnDisable");
						if (b is MonoBehaviour m) m.StopAllCoroutines();
					}
				}
			}
		}

		public void SetActiveRecursively(bool value)
		{
			foreach (Transform t in transform.children.ToList()) t.gameObject.SetActiveRecursively(value);
			SetActive(value);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			Component c = (Component)Activator.CreateInstance(type, true);
			// as the serializer leaves them, public array fields start empty, not null
			foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
				if (f.FieldType.IsArray && !f.IsDefined(typeof(NonSerializedAttribute)) && f.GetValue(c) == null) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
			c.gameObject = this;
			comps.Add(c);
			if (inScene && activeInHierarchy) EngineLoop.Wake(c);
			return c;
		}

		public T GetComponent<T>() => comps.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();
		public Component GetComponent(Type t) => comps.FirstOrDefault(c => !c.destroyed && t.IsInstanceOfType(c));
		public T[] GetComponents<T>() => comps.Where(c => !c.destroyed).OfType<T>().ToArray();
		public T GetComponentInChildren<T>() => transform.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => transform.GetComponentsInChildren<T>(includeInactive);

		public static GameObject Find(string name)
		{
			// Only a leading slash is trimmed and the whole string is matched against each
			// object's name, unlike Unity, where a name containing a slash is walked as a path
			// down the hierarchy.
			return EngineLoop.objects.FirstOrDefault(g => !g.destroyed && g.activeInHierarchy && g.name == name.TrimStart('/'));
		}
	}

	public class Component : Object
	{
		internal bool awakened, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponents<T>() => gameObject.GetComponents<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (value == _enabled) return;
				_enabled = value;
				if (gameObject != null && gameObject.inScene && gameObject.activeInHierarchy && awakened)
					EngineLoop.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) => EngineLoop.Start(this, routine);
		public void StopAllCoroutines() { foreach (Coroutine c in EngineLoop.coroutines) if (c.owner == this) c.done = true; }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal object wait;
		internal int frame;
		internal bool done;
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0;
		/// <summary>
		/// Only one required type can be given here, unlike Unity, which also offers constructors
		/// taking two or three types.
		/// </summary>
		public RequireComponent(Type t) { m_Type0 = t; }
	}
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
	public class ExecuteInEditMode : Attribute { }
	public class HideInInspector : Attribute { }
	public class SerializeField : Attribute { }
	/// <summary>
	/// The minimum and maximum are dropped, unlike Unity, which keeps them in the attribute's min
	/// and max fields.
	/// </summary>
	public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
}
