// Stand-in for the Unity engine API (UnityEngine): box colliders, raycasts, cameras, renderers.
using System;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// This Ray holds no origin or direction, unlike Unity's.
	/// </summary>
	public struct Ray { }

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = Mathf.Infinity, int layerMask = -1)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			Vector3 d = direction.normalized;
			foreach (BoxCollider b in EngineLoop.objects.Where(g => g.activeInHierarchy && (layerMask & 1 << g.layer) != 0).SelectMany(g => g.GetComponents<BoxCollider>()))
			{
				if (!b.enabled) continue;
				// Boxes are tested as world-aligned, ignoring the transform's rotation, unlike
				// Unity, where a box collider turns with its object.
				Vector3 s = b.transform.lossyScale, c = b.transform.position, h = Vector3.Scale(b.size, s) / 2;
				float tmin = 0, tmax = maxDistance;
				bool miss = false;
				for (int i = 0; i < 3 && !miss; i++)
				{
					float lo = c[i] - Math.Abs(h[i]), hi = c[i] + Math.Abs(h[i]);
					if (Math.Abs(d[i]) < 1e-8f) { miss = origin[i] < lo || origin[i] > hi; continue; }
					float t1 = (lo - origin[i]) / d[i], t2 = (hi - origin[i]) / d[i];
					if (t1 > t2) { float x = t1; t1 = t2; t2 = x; }
					tmin = Math.Max(tmin, t1);
					tmax = Math.Min(tmax, t2);
					miss = tmin > tmax;
				}
				if (miss || tmin <= 0 || tmin >= hit.distance) continue;	// a box holding the ray's origin is missed, as in Unity
				hit = new RaycastHit { point = origin + d * tmin, distance = tmin, collider = b };
			}
			return hit.collider != null;
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f, fieldOfView = 60f;
		public Rect rect = new Rect(0, 0, 1, 1);
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = transform.InverseTransformPoint(p);
			float w = rect.width * Screen.width, h = rect.height * Screen.height, hh = orthographic ? orthographicSize : v.z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			return new Vector3(rect.x * Screen.width + (0.5f + v.x / (hh * w / h) / 2) * w, rect.y * Screen.height + (0.5f + v.y / hh / 2) * h, v.z);
		}
	}
}
