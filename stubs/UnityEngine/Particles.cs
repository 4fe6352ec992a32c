// Stand-in for Unity's ParticleSystem: no particles, only the time it stays alive after Play
// (its duration in scaled time, or until stopped when it loops).
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public float duration = 1f;
		public bool loop;
		private bool playing;
		private float startedAt;

		public bool isPlaying { get { return IsAlive(); } }

		public void Play()
		{
			playing = true;
			startedAt = Time.time;
		}

		public void Stop()
		{
			playing = false;
		}

		public bool IsAlive()
		{
			return playing && (loop || Time.time - startedAt < duration);
		}
	}
}
