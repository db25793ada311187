// Stand-in for the Unity engine API (UnityEngine): the host's scene and frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<KeyValuePair<Object, float>> pending = new List<KeyValuePair<Object, float>>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null) Kill(g);
			objects.Clear(); coroutines.Clear(); pending.Clear();
			Resources.registry.Clear(); PlayerPrefs.prefs.Clear(); Input.Clear(); GUI.drawn.Clear(); GUI.color = Color.white;
			Time.frameCount = 0; Random.InitState(0);
		}

		public static void RunFrames(int n)
		{
			for (int i = 0; i < n; i++)
			{
				Time.frameCount++;
				Input.BeginFrame();
				var live = objects.ToArray().SelectMany(g => g.comps.ToArray()).OfType<Behaviour>().ToList();
				foreach (Behaviour b in live) if (Live(b) && !b.started) { b.started = true; Call(b, "Start"); }
				// FixedUpdate runs exactly once per frame here, whereas Unity runs it on a fixed
				// timestep, zero or more times per frame.
				foreach (string m in new[] { "FixedUpdate", "Update", null, "LateUpdate", "OnGUI" })
				{
					if (m == null) { Tick(); continue; }
					foreach (Behaviour b in live) if (Live(b) && b.started) Call(b, m);
				}
				foreach (var p in pending.ToArray())
					if (Time.time >= p.Value - 1e-4f) { pending.Remove(p); Kill(p.Key); }
			}
		}

		static bool Live(Behaviour b) => !b.destroyed && b.enabled && b.gameObject.inScene && b.gameObject.activeInHierarchy;

		internal static MethodInfo Find(Type t, string name)
		{
			if (methods.TryGetValue((t, name), out MethodInfo m)) return m;
			for (Type k = t; k != null && m == null; k = k.BaseType)
				m = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == 0);
			return methods[(t, name)] = m;
		}

		internal static void Call(Component c, string name)
		{
			MethodInfo m = Find(c.GetType(), name);
			if (m == null) return;
			try
			{
				m.Invoke(c, null);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}

		internal static void Wake(Component c)
		{
			if (!c.awakened) { c.awakened = true; Call(c, "Awake"); }
			if (!c.destroyed && (!(c is Behaviour b) || b.enabled)) Call(c, "OnEnable");
		}

		internal static void Kill(Object o)
		{
			if (o == null) return;
			if (o is Transform t) o = t.gameObject;
			if (o is GameObject g)
			{
				foreach (Transform c in g.transform.children.ToArray()) Kill(c.gameObject);
				bool act = g.activeInHierarchy;
				foreach (Component c in g.comps.ToArray()) Remove(c, act);
				g.transform._parent?.children.Remove(g.transform);
				objects.Remove(g);
			}
			else if (o is Component c) { Remove(c, c.gameObject.activeInHierarchy); c.gameObject.comps.Remove(c); }
			o.destroyed = true;
		}

		static void Remove(Component c, bool active)
		{
			if (c.gameObject.inScene && c.awakened && active)
			{
				if (c is Behaviour b && b.enabled) Call(c, "OnDisable");
				Call(c, "OnDestroy");
			}
			if (c is MonoBehaviour m) m.StopAllCoroutines();
			c.destroyed = true;
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator e)
		{
			var co = new Coroutine { owner = owner, root = e };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Tick()
		{
			foreach (Coroutine co in coroutines.ToArray()) if (co.frame != Time.frameCount) Step(co);
			coroutines.RemoveAll(c => c.done);
		}

		static void Step(Coroutine co)
		{
			co.frame = Time.frameCount;
			if (co.done || co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; return; }
			// Only a yielded WWW holds a coroutine back here; any other yielded value resumes it
			// on the next frame, so a wait that Unity times, such as WaitForSeconds, does not
			// delay.
			if (co.wait is WWW w && !w.Settle()) return;
			try { co.done = !co.root.MoveNext(); }
			catch (Exception ex) { Debug.LogException(ex); co.done = true; }
			co.wait = co.done ? null : co.root.Current;
		}

		internal static Object Clone(Object src)
		{
			GameObject root = src as GameObject ?? (src as Component)?.gameObject;
			if (root == null) return (Object)src.Copy();
			var map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(root, map);
			copy.name = root.name + "(Clone)";
			foreach (Component c in map.Values.OfType<Component>()) Remap(c, c.GetType(), map, 0);
			var all = map.Values.OfType<GameObject>().ToList();
			foreach (GameObject g in all) { g.inScene = true; objects.Add(g); }
			foreach (GameObject g in all) if (g.activeInHierarchy) foreach (Component c in g.comps.ToArray()) Wake(c);
			return map[src];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			var g = (GameObject)src.Copy();
			g.comps = new List<Component>();
			g.inScene = false;
			map[src] = g;
			foreach (Component c in src.comps)
			{
				if (c.destroyed) continue;
				var k = (Component)c.Copy();
				k.gameObject = g; k.awakened = k.started = false;
				g.comps.Add(k);
				map[c] = k;
			}
			Transform t = g.transform;
			t.children = new List<Transform>();
			t._parent = null;
			foreach (Transform child in src.transform.children)
			{
				Transform ct = CloneTree(child.gameObject, map).transform;
				ct._parent = t;
				t.children.Add(ct);
			}
			return g;
		}

		static void Remap(object o, Type type, Dictionary<Object, Object> map, int depth)
		{
			for (Type k = type; k != null && k != typeof(Transform) && k != typeof(MonoBehaviour) && k != typeof(Behaviour) && k != typeof(Component) && k != typeof(object); k = k.BaseType)
				foreach (FieldInfo f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.FieldType.IsValueType || f.FieldType.IsPrimitive == false && !f.FieldType.IsEnum && f.FieldType.Namespace != "UnityEngine")
						f.SetValue(o, CopyValue(f.GetValue(o), map, depth));
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null || v is string || v is Delegate || depth > 6) return v;
			if (v is Object u) return map.TryGetValue(u, out Object n) ? n : u;
			Type t = v.GetType();
			if (v is Array a && a.Rank == 1)
			{
				var b = (Array)a.Clone();
				if (!t.GetElementType().IsPrimitive) for (int i = 0; i < a.Length; i++) b.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return b;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var l = (IList)Activator.CreateInstance(t);
				foreach (object x in (IList)v) l.Add(CopyValue(x, map, depth + 1));
				return l;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) && !t.IsPrimitive && !(t.Namespace ?? "").StartsWith("System"))
			{
				object c = t.IsValueType ? v : typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
				Remap(c, t, map, depth + 1);
				return c;
			}
			return v;
		}
	}
}
