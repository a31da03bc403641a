// Stand-in for the engine's assets and audio: plain, it reads the sizes of textures and clips from
// their file headers under Resources/ beside the program, and plays nothing.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public class TextAsset : Object
	{
		public readonly string text;

		public TextAsset(string text)
		{
			this.text = text;
		}
	}

	public class Shader : Object
	{
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Component
	{
		public float volume = 1f;
		public int priority = 128;
		public AudioClip clip;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = clip != null;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
		}
	}

	public static class Resources
	{
		/// <summary>
		/// Loads Resources/path.png as a Texture, .wav as an AudioClip or .txt as a TextAsset;
		/// null when there is no such file.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			string extension = systemTypeInstance == typeof(TextAsset) ? ".txt" : systemTypeInstance == typeof(AudioClip) ? ".wav" : ".png";
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + extension);
			if (!File.Exists(file))
			{
				return null;
			}
			byte[] bytes = File.ReadAllBytes(file);
			Object asset;
			if (extension == ".txt")
			{
				asset = new TextAsset(Encoding.UTF8.GetString(bytes));
			}
			else if (extension == ".wav")
			{
				asset = new AudioClip { length = WaveLength(bytes) };
			}
			else
			{
				asset = new Texture { width = BigEndian(bytes, 16), height = BigEndian(bytes, 20) };
			}
			asset.name = Path.GetFileName(path);
			return asset;
		}

		static int BigEndian(byte[] bytes, int offset)
		{
			return bytes[offset] << 24 | bytes[offset + 1] << 16 | bytes[offset + 2] << 8 | bytes[offset + 3];
		}

		static float WaveLength(byte[] bytes)
		{
			int byteRate = 0;
			for (int chunk = 12; chunk + 8 <= bytes.Length; chunk += 8 + BitConverter.ToInt32(bytes, chunk + 4))
			{
				string id = Encoding.ASCII.GetString(bytes, chunk, 4);
				if (id == "fmt ")
				{
					byteRate = BitConverter.ToInt32(bytes, chunk + 16);
				}
				else if (id == "data")
				{
					return (float)BitConverter.ToInt32(bytes, chunk + 4) / byteRate;
				}
			}
			return 0f;
		}
	}
}
