// Stand-in for the Unity engine's AudioSource and AudioClip (UnityEngine): no sound is made; a source keeps its
// settings and a play position that advances with Time.time, so a clip that does not loop ends after its length.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get; private set; }
		public int frequency { get; private set; }
		public int samples { get { return (int)(length * frequency); } }

		// A blank placeholder clip of the given length.
		public AudioClip() : this("", 1f) { }
		public AudioClip(string name, float length, int frequency = 44100)
		{
			this.name = name;
			this.length = length;
			this.frequency = frequency;
		}
	}

	public class AudioSource : Behaviour
	{
		public bool loop, mute;
		public float volume = 1f;
		AudioClip source;
		float pitchValue = 1f;
		bool playing;
		float startTime, position;

		public AudioClip clip
		{
			get { return source; }
			set { source = value; playing = false; position = 0f; }
		}

		public float pitch
		{
			get { return pitchValue; }
			set { float t = time; pitchValue = value; time = t; }
		}

		public bool isPlaying { get { Advance(); return playing; } }

		public float time
		{
			get { Advance(); return position; }
			set { position = value; startTime = Time.time - value / pitchValue; }
		}

		public int timeSamples
		{
			get { return source != null ? (int)(time * source.frequency) : 0; }
			set { if (source != null) time = (float)value / source.frequency; }
		}

		public void Play()
		{
			if (source == null) return;
			if (position >= source.length) position = 0f;
			startTime = Time.time - position / pitchValue;
			playing = true;
		}

		public void Stop()
		{
			playing = false;
			position = 0f;
		}

		void Advance()
		{
			if (!playing) return;
			position = (Time.time - startTime) * pitchValue;
			if (position < source.length) return;
			if (loop && source.length > 0f)
				position %= source.length;
			else
				Stop();
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource s = (AudioSource)go.AddComponent(typeof(AudioSource));
			s.clip = clip;
			s.Play();
			Object.Destroy(go, clip.length);
		}
	}
}
