// Stand-in for the engine's audio: clips hold samples, sources keep a play position that
// advances with real frame time, and the listener sums what sounds. Nothing reaches a device.
// WWW reads local files only, and decodes mp3 with NLayer.
using System;
using System.IO;
using System.Linq;
using NLayer;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		internal float[] data;
		public int samples;
		public int channels = 1;
		public int frequency = 44100;
		public float length { get { return (float)samples / frequency; } }

		// A silent clip.
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, data = new float[lengthSamples * channels] };
		}

		internal float Sample(long index, int channel)
		{
			if (index < 0 || index >= samples) return 0f;
			return data[index * channels + Math.Min(channel, channels - 1)];
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, mute;
		public float volume = 1f, pitch = 1f;
		double position;
		bool playing;

		public bool isPlaying { get { return playing && enabled && owner.activeInHierarchy; } }

		public void Play()
		{
			position = 0;
			playing = clip != null;
		}

		public void Stop() { playing = false; }
		internal override void Disabled() { playing = false; }

		internal void Advance(double seconds)
		{
			if (!isPlaying) return;
			position += seconds * pitch;
			if (position < clip.length) return;
			if (loop && clip.length > 0) position %= clip.length;
			else playing = false;
		}

		internal void Mix(float[] output, int channel)
		{
			if (!isPlaying || mute) return;
			long end = (long)(position * clip.frequency);
			for (int i = 0; i < output.Length; i++)
				output[i] += clip.Sample(end - output.Length + i, channel) * volume;
		}
	}

	public class AudioLowPassFilter : Behaviour { }

	public static class AudioListener
	{
		// The latest output of every playing, unmuted, enabled source: silence when nothing sounds.
		public static void GetOutputData(float[] samples, int channel)
		{
			Array.Clear(samples, 0, samples.Length);
			foreach (AudioSource source in Object.FindObjectsOfType<AudioSource>()) source.Mix(samples, channel);
		}
	}

	public class WWW
	{
		string path;
		public bool isDone { get; private set; }
		public string error { get; private set; }

		// Only "file:" URLs: there is no network here. error is null once the file could be read.
		public WWW(string url)
		{
			path = "/" + url.Substring("file:".Length).TrimStart('/');
			try { File.OpenRead(path).Dispose(); } catch (Exception e) { error = e.Message; }
			isDone = true;
		}

		public AudioClip GetAudioClip(bool threeD, bool stream)
		{
			using (MpegFile mp3 = new MpegFile(path))
			{
				float[] buffer = new float[1 << 16];
				System.Collections.Generic.List<float> all = new System.Collections.Generic.List<float>();
				int read;
				while ((read = mp3.ReadSamples(buffer, 0, buffer.Length)) > 0) all.AddRange(buffer.Take(read));
				return new AudioClip { name = Path.GetFileName(path), channels = mp3.Channels, frequency = mp3.SampleRate, samples = all.Count / mp3.Channels, data = all.ToArray() };
			}
		}
	}
}
