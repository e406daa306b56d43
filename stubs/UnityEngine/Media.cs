// Stand-in for Unity's cameras, sound, lights and render objects (UnityEngine). Nothing is drawn;
// a sound that would be heard is printed.
using System.Collections.Generic;

namespace UnityEngine {
	public class Camera : Behaviour {
		public float fieldOfView = 60;

		// The enabled camera tagged MainCamera.
		public static Camera main {
			get {
				foreach (Camera c in All ()) if (c.tag == "MainCamera") return c;
				return null;
			}
		}

		internal static List<Camera> All () {
			List<Camera> list = new List<Camera> ();
			foreach (GameObject go in Host.objects) {
				if (!go.activeInHierarchy) continue;
				Camera c = go.GetComponent<Camera> ();
				if (c != null && c.enabled) list.Add (c);
			}
			return list;
		}

		// A perspective ray from the camera's position through the screen point.
		public Ray ScreenPointToRay (Vector3 p) {
			float tan = (float)System.Math.Tan (fieldOfView * System.Math.PI / 360);
			float aspect = (float)Screen.width / Screen.height;
			Vector3 local = new Vector3 ((2 * p.x / Screen.width - 1) * tan * aspect, (2 * p.y / Screen.height - 1) * tan, 1);
			return new Ray (transform.position, transform.TransformDirection (local));
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public float volume = 1;
		public AudioClip clip;
		/// <summary>
		/// Play and PlayOneShot only print the clip's name when volume is above zero, and Stop does
		/// nothing, while Unity's start and stop real playback.
		/// </summary>
		public void Play () { Heard (clip); }
		public void Stop () { }
		public void PlayOneShot (AudioClip c) { Heard (c); }

		void Heard (AudioClip c) {
			if (c != null && volume > 0) Host.Print ("sound: " + c.name);
		}
	}

	public class Material : Object {
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = new Vector2 (1, 1);
	}

	public class Renderer : Component {
		public Material material = new Material ();
	}

	public enum LightShadows { None, Hard, Soft }

	public class Light : Behaviour {
		public LightShadows shadows;
	}

	public class ParticleSystem : Component {
		public void Play () { }
	}

	public class Mesh : Object {
		public void RecalculateBounds () { }
	}

	public class MeshFilter : Component {
		public Mesh mesh = new Mesh ();
	}

	public enum TextureFormat { Alpha8, RGB24, RGBA32, ARGB32 }

	public class Texture2D : Object {
		public int width { get; private set; }
		public int height { get; private set; }

		public Texture2D (int width, int height, TextureFormat format, bool mipmap) {
			this.width = width;
			this.height = height;
		}
		/// <summary>
		/// These are empty, so the texture never holds pixels, unlike Unity's.
		/// </summary>
		public void ReadPixels (Rect source, int destX, int destY) { }
		public void Apply () { }
	}

	public static class RenderSettings {
		public static Material skybox;
	}

	public static class Screen {
		public static int width = 800;    // host's part: the host may set the size
		public static int height = 480;
		public static bool fullScreen;
	}
}
