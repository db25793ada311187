// Stand-in for the Unity engine API (UnityEngine): particle systems that keep their settings and play state.
namespace UnityEngine
{
	public struct Particle
	{
		public Vector3 position;
		public Color32 color;
	}

	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;
		public float playbackSpeed = 1f;
		public bool loop = true;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Clear() { }
	}
}
