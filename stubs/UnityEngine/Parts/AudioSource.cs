// Stand-in for Unity's AudioSource: keeps its settings and play state; no sound.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool isPlaying { get; private set; }
		// The clip of the latest PlayOneShot, for tests to read.
		public AudioClip lastOneShot;

		public void Play()
		{
			isPlaying = clip != null;
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
			lastOneShot = clip;
		}
	}
}
