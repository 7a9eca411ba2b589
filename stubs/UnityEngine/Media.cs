// A plain stand-in for the Unity engine: materials, textures, sounds, animators, cameras, colliders and rays.
// Nothing is drawn or played: each keeps the state the scripts set.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine {
	public class Texture : Object {
		public virtual int width { get; set; } = 1;
		public virtual int height { get; set; } = 1;
	}

	//pixels row by row from the bottom, as Unity keeps them
	public class Texture2D : Texture {
		Color[] pixels;
		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
			pixels = Enumerable.Repeat(Color.white, width * height).ToArray();
		}
		public Color GetPixel(int x, int y) => pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)];
		public void SetPixel(int x, int y, Color c) {
			if (x >= 0 && y >= 0 && x < width && y < height) {
				pixels[y * width + x] = c;
			}
		}
		public Color[] GetPixels() => (Color[])pixels.Clone();
		public void SetPixels(Color[] colors) => pixels = (Color[])colors.Clone();
		/// <summary>
		/// Does nothing, whereas Unity uploads the pixels to the GPU.
		/// </summary>
		public void Apply() { }
		public bool Reinitialize(int width, int height) {
			this.width = width;
			this.height = height;
			pixels = Enumerable.Repeat(Color.white, width * height).ToArray();
			return true;
		}

		public byte[] EncodeToJPG(int quality = 75) {
			byte[] rgba = new byte[width * height * 4];
			for (int y = 0; y < height; y++) {
				for (int x = 0; x < width; x++) {
					Color c = pixels[(height - 1 - y) * width + x];
					int i = (y * width + x) * 4;
					rgba[i] = (byte)Mathf.RoundToInt(Mathf.Clamp01(c.r) * 255);
					rgba[i + 1] = (byte)Mathf.RoundToInt(Mathf.Clamp01(c.g) * 255);
					rgba[i + 2] = (byte)Mathf.RoundToInt(Mathf.Clamp01(c.b) * 255);
					rgba[i + 3] = 255;
				}
			}
			using var stream = new MemoryStream();
			new ImageWriter().WriteJpg(rgba, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream, quality);
			return stream.ToArray();
		}

		public bool LoadImage(byte[] data) {
			ImageResult image = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
			width = image.Width;
			height = image.Height;
			pixels = new Color[width * height];
			for (int y = 0; y < height; y++) {
				for (int x = 0; x < width; x++) {
					int i = (y * width + x) * 4;
					pixels[(height - 1 - y) * width + x] = new Color(image.Data[i] / 255f, image.Data[i + 1] / 255f, image.Data[i + 2] / 255f, image.Data[i + 3] / 255f);
				}
			}
			// Never returns false, unlike Unity, which returns false for data it cannot load as an
			// image.
			return true;
		}
	}

	public class Material : Object {
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public Color color = Color.white;
		public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
		public void SetTexture(string propertyName, Texture value) => textures[propertyName] = value;
		public Texture GetTexture(string propertyName) => textures.TryGetValue(propertyName, out Texture t) ? t : null;
	}

	public class Sprite : Object {
		public Texture2D texture { get; private set; }
		/// <summary>
		/// The rect, pivot and pixelsPerUnit are ignored here, while Unity builds the sprite from
		/// them.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => new Sprite { texture = texture, name = texture ? texture.name : "" };
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float time;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		/// <summary>
		/// The delay is ignored, and isPlaying stays true until Stop, whereas Unity starts after
		/// the delay and clears isPlaying when the clip ends.
		/// </summary>
		public void PlayDelayed(float delay) => isPlaying = true;
		public void Stop() {
			isPlaying = false;
			time = 0;
		}
	}

	public static class AudioListener {
		public static bool pause;
	}

	public class Animator : Behaviour {
		public readonly List<string> triggers = new List<string>();
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetTrigger(string name) => triggers.Add(name);
		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.TryGetValue(name, out bool b) && b;
	}

	public class GUITexture : Behaviour {
		public Rect pixelInset;
		public Color color;
	}

	public class Canvas : Behaviour {
		public float scaleFactor = 1f;
	}

	public class Camera : Behaviour {
		/// <summary>
		/// Picks the first enabled camera on an active object, whereas Unity's Camera.main looks
		/// for the camera tagged MainCamera.
		/// </summary>
		public static Camera main => EngineLoop.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);
		public Ray ScreenPointToRay(Vector3 position) => new Ray { screenPoint = position };
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public struct Ray {
		internal Vector2 screenPoint;
	}

	public struct RaycastHit {
		public Vector2 textureCoord;
	}

	public static class Physics {
		//Plain rule: a ray from the screen point (x, y) meets the first active collider on a layer of the mask
		//when the point lies in the middle half of the screen, and reports the texture coordinate
		//((x - width/4) / (width/2), (y - height/4) / (height/2)).
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask) {
			// The maxDistance argument is ignored here, unlike in Unity.
			hit = default;
			float u = (ray.screenPoint.x - Screen.width / 4f) / (Screen.width / 2f);
			float v = (ray.screenPoint.y - Screen.height / 4f) / (Screen.height / 2f);
			Collider c = EngineLoop.Objects.Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0)
				.Select(g => g.GetComponent<Collider>()).FirstOrDefault(x => x && x.enabled);
			if (!c || u < 0 || u > 1 || v < 0 || v > 1) {
				return false;
			}
			hit = new RaycastHit { textureCoord = new Vector2(u, v) };
			return true;
		}

		//the start says that two objects meet or part: each one's scripts hear of the other's collider
		public static void Meet(GameObject a, GameObject b, bool enter) {
			string message = enter ? "OnTriggerEnter" : "OnTriggerExit";
			Collider ca = a.GetComponent<Collider>() ?? a.AddComponent<Collider>();
			Collider cb = b.GetComponent<Collider>() ?? b.AddComponent<Collider>();
			EngineLoop.SendMessage(a, message, cb);
			EngineLoop.SendMessage(b, message, ca);
		}
	}
}
