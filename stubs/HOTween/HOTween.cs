// Stand-in for the HOTween tween library (Holoville.HOTween): tweens fields and properties by reflection, advanced each engine frame by a hidden MonoBehaviour.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
	/// <summary>
	/// Tweens fields and properties by reflection. A hidden runner, made when the first tween is
	/// added, steps each registered tween whose update type matches the current callback. Only
	/// float, int, Vector2, Vector3, Color and Quaternion values can be tweened here, and other
	/// types throw, unlike HOTween, which also tweens strings and Rects.
	/// </summary>
	public enum LoopType { Restart, Yoyo, Incremental }
	public enum UpdateType { Update, LateUpdate, FixedUpdate, TimeScaleIndependentUpdate }
	public enum EaseType { Linear, EaseInSine, EaseOutSine, EaseInOutSine, EaseInQuad, EaseOutQuad, EaseInOutQuad, EaseOutBack }

	public class TweenDelegate
	{
		public delegate void TweenCallback();
		public delegate void TweenCallbackWParms(TweenEvent p);
	}

	public class TweenEvent
	{
		public object[] parms;
	}

	public class TweenParmsBase<T> where T : TweenParmsBase<T>
	{
		internal float delay, timeScale = 1;
		internal int loops = 1;
		internal LoopType loopType;
		internal UpdateType updateType;
		internal TweenDelegate.TweenCallback onComplete;
		internal TweenDelegate.TweenCallbackWParms onCompleteW;
		internal object[] completeParms;
		public T Delay(float d) { delay = d; return (T)this; }
		public T TimeScale(float s) { timeScale = s; return (T)this; }
		public T Loops(int n, LoopType t) { loops = n; loopType = t; return (T)this; }
		public T UpdateType(UpdateType t) { updateType = t; return (T)this; }
		public T OnComplete(TweenDelegate.TweenCallback f) { onComplete = f; return (T)this; }
		public T OnComplete(TweenDelegate.TweenCallbackWParms f, params object[] p) { onCompleteW = f; completeParms = p; return (T)this; }
	}

	public class TweenParms : TweenParmsBase<TweenParms>
	{
		internal List<(string name, object value, bool relative)> props = new List<(string, object, bool)>();
		/// <summary>
		/// An unset ease here is Linear, whereas HOTween's default ease is EaseOutQuad.
		/// </summary>
		internal EaseType ease;
		public TweenParms Prop(string name, object value, bool isRelative = false) { props.Add((name, value, isRelative)); return this; }
		public TweenParms Ease(EaseType e) { ease = e; return this; }
	}

	public class SequenceParms : TweenParmsBase<SequenceParms> { }

	public abstract class ABSTweenComponent
	{
		internal float delay, timeScale, elapsed;
		internal int loops;
		internal LoopType loopType;
		internal UpdateType updateType;
		TweenDelegate.TweenCallback onComplete;
		TweenDelegate.TweenCallbackWParms onCompleteW;
		object[] completeParms;
		internal bool isComplete;
		public bool isPaused { get; internal set; }

		internal void Init<T>(TweenParmsBase<T> p) where T : TweenParmsBase<T>
		{
			delay = p.delay; timeScale = p.timeScale; loops = p.loops; loopType = p.loopType; updateType = p.updateType;
			onComplete = p.onComplete; onCompleteW = p.onCompleteW; completeParms = p.completeParms;
		}

		public abstract float duration { get; }
		internal float fullDuration { get { return delay + duration * Math.Max(loops, 1); } }
		internal abstract void Apply(float loopTime, int loop);

		// Sets the state at time t (delay included); raises OnComplete once when the end is reached.
		internal void Goto(float t)
		{
			if (t < delay || isComplete) return;
			float p = t - delay;
			int loop = duration > 0 ? (int)(p / duration) : int.MaxValue;
			if (loops >= 0 && loop >= Math.Max(loops, 1))
			{
				loop = Math.Max(loops, 1) - 1;
				Apply(duration, loop);
				isComplete = true;
				if (onComplete != null) onComplete();
				if (onCompleteW != null) onCompleteW(new TweenEvent { parms = completeParms });
				return;
			}
			Apply(p - loop * duration, loop);
		}

		internal void Step(float dt)
		{
			if (isPaused || isComplete) return;
			elapsed += dt * timeScale;
			Goto(elapsed);
		}

		public void Play() { isPaused = false; }
		public void Pause() { isPaused = true; }
	}

	public class Tweener : ABSTweenComponent
	{
		class Prop
		{
			public Func<object> get;
			public Action<object> set;
			public Type type;
			public object value, from, to;
			public bool relative;
		}
		readonly float dur;
		readonly EaseType ease;
		readonly bool isFrom;
		readonly List<Prop> props = new List<Prop>();
		bool started;

		internal Tweener(object target, float duration, TweenParms p, bool from)
		{
			Init(p);
			dur = duration; ease = p.ease; isFrom = from;
			foreach (var pr in p.props)
			{
				var t = target.GetType();
				var f = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
				var pi = t.GetProperty(pr.name, f);
				var fi = pi == null ? t.GetField(pr.name, f) : null;
				if (pi == null && fi == null) throw new ArgumentException("HOTween: no property or field " + pr.name + " on " + t.Name);
				props.Add(new Prop {
					get = () => pi != null ? pi.GetValue(target) : fi.GetValue(target),
					set = v => { if (pi != null) pi.SetValue(target, v); else fi.SetValue(target, v); },
					type = pi != null ? pi.PropertyType : fi.FieldType, value = pr.value, relative = pr.relative });
			}
			if (isFrom) Begin();
		}

		// Takes the start values; a From tween jumps to the given values and goes back to the current ones.
		void Begin()
		{
			started = true;
			foreach (var p in props)
			{
				var cur = Arr(p.get());
				var v = Arr(p.value);
				if (p.relative) for (int i = 0; i < v.Length; i++) v[i] += cur[i];
				p.from = isFrom ? v : cur;
				p.to = isFrom ? cur : v;
				if (isFrom) p.set(Back(p.type, v));
			}
		}

		public override float duration { get { return dur; } }

		internal override void Apply(float loopTime, int loop)
		{
			if (!started) Begin();
			float k = dur > 0 ? loopTime / dur : 1;
			if (loopType == LoopType.Yoyo && loop % 2 == 1) k = 1 - k;
			k = Ease(ease, k);
			if (loopType == LoopType.Incremental) k += loop;
			foreach (var p in props)
			{
				float[] a = (float[])p.from, b = (float[])p.to, r = new float[a.Length];
				for (int i = 0; i < a.Length; i++) r[i] = a[i] + (b[i] - a[i]) * k;
				p.set(Back(p.type, r));
			}
		}

		static float Ease(EaseType e, float k)
		{
			switch (e)
			{
				case EaseType.EaseInSine: return 1 - (float)Math.Cos(k * Math.PI / 2);
				case EaseType.EaseOutSine: return (float)Math.Sin(k * Math.PI / 2);
				case EaseType.EaseInOutSine: return (float)(1 - Math.Cos(k * Math.PI)) / 2;
				case EaseType.EaseInQuad: return k * k;
				case EaseType.EaseOutQuad: return k * (2 - k);
				case EaseType.EaseInOutQuad: return k < 0.5f ? 2 * k * k : 1 - 2 * (1 - k) * (1 - k);
				case EaseType.EaseOutBack: { float s = 1.70158f, m = k - 1; return m * m * ((s + 1) * m + s) + 1; }
				default: return k;
			}
		}

		static float[] Arr(object v)
		{
			if (v is float f) return new[] { f };
			if (v is int n) return new float[] { n };
			if (v is Vector2 w) return new[] { w.x, w.y };
			if (v is Vector3 u) return new[] { u.x, u.y, u.z };
			if (v is Color c) return new[] { c.r, c.g, c.b, c.a };
			if (v is Quaternion q) return Arr(q.eulerAngles);
			throw new ArgumentException("HOTween: cannot tween " + v);
		}

		static object Back(Type t, float[] a)
		{
			if (t == typeof(float)) return a[0];
			if (t == typeof(int)) return (int)Math.Round(a[0]);
			if (t == typeof(Vector2)) return new Vector2(a[0], a[1]);
			if (t == typeof(Vector3)) return new Vector3(a[0], a[1], a[2]);
			if (t == typeof(Color)) return new Color(a[0], a[1], a[2], a[3]);
			return Quaternion.Euler(a[0], a[1], a[2]);
		}
	}

	public class Sequence : ABSTweenComponent
	{
		readonly List<(float start, ABSTweenComponent item)> items = new List<(float, ABSTweenComponent)>();
		float total;

		public Sequence(SequenceParms p)
		{
			Init(p);
			isPaused = true;
			HOTween.Add(this);
		}

		public void Insert(float time, ABSTweenComponent t)
		{
			HOTween.tweens.Remove(t);
			items.Add((time, t));
			total = Math.Max(total, time + t.fullDuration);
		}

		public override float duration { get { return total; } }

		internal override void Apply(float loopTime, int loop)
		{
			if (loopType == LoopType.Yoyo && loop % 2 == 1) loopTime = total - loopTime;
			for (int i = 0; i < items.Count; i++)
			{
				var it = items[i];
				if (loopTime < it.start) continue;
				if (loop > 0 && loopTime < it.start + it.item.fullDuration) it.item.isComplete = false;
				it.item.Goto(loopTime - it.start);
			}
		}
	}

	public static class HOTween
	{
		class Runner : MonoBehaviour
		{
			/// <summary>
			/// TimeScaleIndependentUpdate tweens are stepped with Time.deltaTime here, so unlike
			/// HOTween they slow down and stop with Time.timeScale.
			/// </summary>
			void Update() { Step(UpdateType.Update, Time.deltaTime); Step(UpdateType.TimeScaleIndependentUpdate, Time.deltaTime); }
			void LateUpdate() { Step(UpdateType.LateUpdate, Time.deltaTime); }
			void FixedUpdate() { Step(UpdateType.FixedUpdate, Time.fixedDeltaTime); }
		}
		static Runner runner;
		internal static readonly List<ABSTweenComponent> tweens = new List<ABSTweenComponent>();

		public static Tweener To(object target, float duration, TweenParms p) { return Add(new Tweener(target, duration, p, false)); }
		public static Tweener From(object target, float duration, TweenParms p) { return Add(new Tweener(target, duration, p, true)); }
		public static void Pause() { foreach (var t in tweens) t.Pause(); }
		public static void Play() { foreach (var t in tweens) t.Play(); }

		internal static T Add<T>(T t) where T : ABSTweenComponent
		{
			if (runner == null)
			{
				tweens.Clear();
				runner = new GameObject("HOTween").AddComponent<Runner>();
			}
			tweens.Add(t);
			return t;
		}

		static void Step(UpdateType type, float dt)
		{
			foreach (var t in tweens.ToArray())
				if (t.updateType == type)
				{
					t.Step(dt);
					if (t.isComplete) tweens.Remove(t);
				}
		}
	}
}
