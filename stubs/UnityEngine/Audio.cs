// Stand-in for Unity's audio: clips are named data with a length; a source "plays" a clip for its length
// in real (unscaled) time, or until stopped when it loops. Nothing is heard.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;

		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		private bool playing;
		private float startedAt;
		private float oneShotsEnd = float.NegativeInfinity;

		public bool isPlaying
		{
			get
			{
				float now = Time.realtimeSinceStartup;
				return playing && clip != null && (loop || now - startedAt < clip.length) || now < oneShotsEnd;
			}
		}

		public void Play()
		{
			playing = true;
			startedAt = Time.realtimeSinceStartup;
		}

		public void Stop()
		{
			playing = false;
			oneShotsEnd = float.NegativeInfinity;
		}

		public void PlayOneShot(AudioClip clip)
		{
			if (clip != null)
				oneShotsEnd = System.Math.Max(oneShotsEnd, Time.realtimeSinceStartup + clip.length);
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;

		static AudioListener()
		{
			Host.Resetting += delegate { volume = 1f; };
		}
	}
}
