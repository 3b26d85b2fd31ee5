// Stand-in for the Unity engine, not the engine itself: renderers, lights, cameras, animation, sound
// and immediate-mode GUI as plain state. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Texture : Object {
	}

	public class Texture2D : Texture {
		public Texture2D (int width, int height) {
		}
	}

	public class Material : Object {
		public Vector2 mainTextureOffset;
		public Color color = Color.white;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material ();

		internal override Component CopyTo (GameObject go) {
			Renderer copy = (Renderer)base.CopyTo (go);
			copy.material = new Material { mainTextureOffset = material.mainTextureOffset, color = material.color };
			return copy;
		}
	}

	public class SpriteRenderer : Renderer {
		public Color color = Color.white;
	}

	public class MeshRenderer : Renderer {
	}

	public class ParticleSystemRenderer : Renderer {
	}

	public class ParticleSystem : Component {
		public bool enableEmission = true;
	}

	public class Light : Behaviour {
		public Color color = Color.white;
		public float intensity = 1;
		public float range = 10;
	}

	public class LensFlare : Behaviour {
		public float brightness = 1;
	}

	public class Canvas : Behaviour {
	}

	/// <summary>
	/// A perspective camera with a vertical field of view of 60 degrees, looking along its forward.
	/// </summary>
	public class Camera : Behaviour {
		public Vector3 ScreenToWorldPoint (Vector3 position) {
			float halfHeight = position.z * (float)Math.Tan (Math.PI / 6);
			float halfWidth = halfHeight * Screen.width / Screen.height;
			Vector3 local = new Vector3 ((position.x / Screen.width * 2 - 1) * halfWidth, (position.y / Screen.height * 2 - 1) * halfHeight, position.z);
			return transform.position + transform.rotation * local;
		}
	}

	public static class GUI {
		public static Color color = Color.white;
		public static int depth;

		public static void DrawTexture (Rect position, Texture image) {
		}
	}

	public class Animator : Behaviour {
		Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		public float speed = 1;

		internal override Component CopyTo (GameObject go) {
			Animator copy = (Animator)base.CopyTo (go);
			copy.bools = new Dictionary<string, bool> (bools);
			return copy;
		}

		public void SetBool (string name, bool value) {
			bools [name] = value;
		}

		public bool GetBool (string name) {
			return bools.TryGetValue (name, out bool value) && value;
		}

		public void Stop () {
		}

		/// <summary>
		/// Sets every bool parameter back to false.
		/// </summary>
		public void Rebind () {
			foreach (string name in bools.Keys.ToArray ()) {
				bools [name] = false;
			}
		}
	}

	public enum FFTWindow {
		BlackmanHarris
	}

	public class AudioClip : Object {
		float[] data;
		internal int samples, channels, frequency;

		public static AudioClip Create (string name, int lengthSamples, int channels, int frequency, bool stream) {
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, data = new float[lengthSamples * channels] };
		}

		public bool SetData (float[] data, int offsetSamples) {
			Array.Copy (data, 0, this.data, offsetSamples * channels, Math.Min (data.Length, this.data.Length - offsetSamples * channels));
			return true;
		}

		internal float Sample (long index, int channel) {
			return data [(index % samples) * channels + channel];
		}
	}

	public class AudioSource : Behaviour {
		double playStart;
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
			playStart = Time.now;
		}

		public void PlayOneShot (AudioClip clip) {
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}

		/// <summary>
		/// numSamples magnitudes from 0 to half the clip's frequency: a plain DFT of twice that many
		/// samples from the play position. All zero while nothing plays.
		/// </summary>
		public float[] GetSpectrumData (int numSamples, int channel, FFTWindow window) {
			float[] spectrum = new float[numSamples];
			if (!isPlaying || clip == null) {
				return spectrum;
			}
			int n = 2 * numSamples;
			long start = (long)((Time.now - playStart) * clip.frequency);
			for (int k = 0; k < numSamples; k++) {
				double re = 0, im = 0;
				for (int j = 0; j < n; j++) {
					double s = clip.Sample (start + j, channel), angle = 2 * Math.PI * k * j / n;
					re += s * Math.Cos (angle);
					im -= s * Math.Sin (angle);
				}
				spectrum [k] = (float)(Math.Sqrt (re * re + im * im) / n);
			}
			return spectrum;
		}
	}
}
