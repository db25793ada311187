// Stand-in for the Unity engine API (UnityEngine): particle systems that keep their settings and play state.
namespace UnityEngine
{
	public struct Particle { }

	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;
		public float playbackSpeed = 1f;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Clear() { }
	}
}
