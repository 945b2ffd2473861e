// Stand-in for the Unity engine, not the engine itself: no sound is made. A source plays its clip
// for the clip's length; PlayOneShot plays nothing; the listener keeps pause and volume.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;

		public AudioClip (string name, float length)
		{
			this.name = name;
			this.length = length;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		float end = -1;

		public bool isPlaying { get { return Time.time < end; } }
		public void Play () { end = Time.time + (clip != null ? clip.length : 0); }
		public void Pause () { end = -1; }
		public void PlayOneShot (AudioClip clip) { }
		public void PlayOneShot (AudioClip clip, float volumeScale) { }
	}

	public class AudioListener : Behaviour
	{
		public static bool pause;
		public static float volume = 1;
	}
}
