// Stand-in for the Unity engine: cameras, meshes, textures, GUI, lights and sound. Nothing is drawn or
// played; what the game draws and plays is recorded for the host.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60, nearClipPlane = 0.3f, orthographicSize = 5;
		public bool orthographic;
		public Rect rect = new Rect(0, 0, 1, 1);
		public int cullingMask = -1;
		public float[] layerCullDistances = new float[32];

		public static Camera main
		{
			get { return Host.objects.Where(g => g.live && g.tag == "MainCamera").Select(g => g.camera).FirstOrDefault(c => c && c.enabled); }
		}
		public static Camera mainCamera { get { return main; } }
		public float aspect { get { return Screen.width * rect.width / (Screen.height * rect.height); } }

		float HalfHeight(float depth) { return orthographic ? orthographicSize : depth * Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2); }

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = transform.InverseTransformDirection(p - transform.position);
			float h = HalfHeight(l.z);
			return new Vector3(Screen.width * (rect.x + rect.width * (l.x / (h * aspect) + 1) / 2), Screen.height * (rect.y + rect.height * (l.y / h + 1) / 2), l.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			float h = HalfHeight(s.z);
			float nx = (s.x / Screen.width - rect.x) / rect.width * 2 - 1, ny = (s.y / Screen.height - rect.y) / rect.height * 2 - 1;
			return transform.position + transform.rotation * new Vector3(nx * h * aspect, ny * h, s.z);
		}

		public Ray ScreenPointToRay(Vector3 s)
		{
			Vector3 o = ScreenToWorldPoint(new Vector3(s.x, s.y, nearClipPlane));
			return new Ray(o, orthographic ? transform.forward : o - transform.position);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Bounds bounds
		{
			get
			{
				MeshFilter f = GetComponent<MeshFilter>();
				return transform.WorldBounds(f && f.sharedMesh ? f.sharedMesh.bounds : new Bounds(Vector3.zero, Vector3.one));
			}
		}
	}

	public class Mesh : Object
	{
		Vector3[] points = new Vector3[0];
		public Vector2[] uv = new Vector2[0], uv1 = new Vector2[0];
		public Bounds bounds;

		public Vector3[] vertices
		{
			get { return (Vector3[])points.Clone(); }
			set
			{
				points = (Vector3[])value.Clone();
				bounds = new Bounds(points.Length > 0 ? points[0] : Vector3.zero, Vector3.zero);
				foreach (Vector3 p in points) bounds.Encapsulate(p);
			}
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		bool instanced;

		/// The mesh of this object alone: the first read makes a copy of the shared mesh.
		public Mesh mesh
		{
			// With no shared mesh this returns null, unlike Unity, which makes and assigns a new
			// empty mesh.
			get { if (!instanced && sharedMesh) { sharedMesh = (Mesh)Instantiate(sharedMesh); instanced = true; } return sharedMesh; }
			set { sharedMesh = value; }
		}
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		Color[] pixels;
		public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
		public Color GetPixel(int x, int y) { return pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }
		public void SetPixel(int x, int y, Color c) { pixels[y * width + x] = c; }
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
	}

	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public class GUIStyleState
	{
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public FontStyle fontStyle;
	}

	public static class GUI
	{
		/// What OnGUI drew this frame: a label's text and colour, or a texture, with its rectangle.
		public struct Drawn { public Rect rect; public string text; public Color color; public Texture texture; }
		public static List<Drawn> drawn = new List<Drawn>();

		public static void Label(Rect position, string text, GUIStyle style) { drawn.Add(new Drawn { rect = position, text = text, color = style.normal.textColor }); }
		public static void DrawTexture(Rect position, Texture image) { drawn.Add(new Drawn { rect = position, texture = image }); }
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, isPlaying;
		public int playCount;
		/// <summary>
		/// isPlaying stays true here until something sets it back, since nothing is played; in
		/// Unity it turns false when a clip that does not loop ends.
		/// </summary>
		public void Play() { isPlaying = true; playCount++; }
		public void PlayOneShot(AudioClip clip) { playCount++; }
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class ParticleEmitter : Component { }
}
