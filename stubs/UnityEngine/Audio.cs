// Stand-in of the Unity engine: audio clips and sources; they keep their values and sound nothing (a play is
// logged with its clip: "AudioSource play NAME").
namespace UnityEngine
{
	public class AudioClip : Object
	{
		float[] data = new float[0];
		public float length { get; set; }
		public int samples { get; private set; }
		public int channels { get; private set; } = 1;
		public int frequency { get; private set; } = 44100;
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, data = new float[lengthSamples * channels], length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
		}
		// the sample data, interleaved by channel, from offsetSamples on
		public bool SetData(float[] data, int offsetSamples)
		{
			if (data == null || offsetSamples < 0 || offsetSamples > this.data.Length) return false;
			System.Array.Copy(data, 0, this.data, offsetSamples, System.Math.Min(data.Length, this.data.Length - offsetSamples));
			return true;
		}
		public bool GetData(float[] data, int offsetSamples)
		{
			if (data == null || offsetSamples < 0 || offsetSamples > this.data.Length) return false;
			System.Array.Copy(this.data, offsetSamples, data, 0, System.Math.Min(data.Length, this.data.Length - offsetSamples));
			return true;
		}
	}

	public class AudioSource : Behaviour
	{
		bool playing;
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public float time { get; set; }
		// a clip plays to its end at once, since nothing is heard; a looping one plays until stopped
		public bool isPlaying { get { return playing && loop; } }
		public void Play() { playing = true; Log(); }
		public void PlayDelayed(float delay) { playing = true; Log(); }
		void Log() { Debug.Log("AudioSource play " + (clip == null ? "(no clip)" : clip.name) + (loop ? " (loop)" : "")); }
		public void Stop() { playing = false; }
	}
}
