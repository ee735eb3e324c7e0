// Stand-in for the Unity engine (not Unity itself): the built-in components, assets and services the
// scripts use. What would show or sound prints one line as it happens; outside services only print.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float time;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Engine.Print("AudioSource.Play " + name + (clip ? " " + clip.name : ""));
		}

		public void Stop()
		{
			isPlaying = false;
			time = 0f;
			Engine.Print("AudioSource.Stop " + name);
		}

		internal override void Tick(float deltaTime) { if (isPlaying && isEnabled && !AudioListener.pause) time += deltaTime; }
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1f;
	}

	public class Animation : Behaviour
	{
		private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string clip]
		{
			get
			{
				// Any name returns a state here, created on first use. Unity instead returns null
				// for a clip the component does not have.
				if (!states.TryGetValue(clip, out AnimationState s)) states[clip] = s = new AnimationState { name = clip };
				return s;
			}
		}

		public string playing;

		/// <summary>
		/// This always returns true and only records and prints the name. Unity returns false when
		/// no such clip exists.
		/// </summary>
		public bool Play(string clip)
		{
			playing = clip;
			Engine.Print("Animation.Play " + name + " " + clip);
			return true;
		}

		public void CrossFade(string clip)
		{
			playing = clip;
			Engine.Print("Animation.CrossFade " + name + " " + clip);
		}

		/// <summary>
		/// The body is empty here. Unity moves the named clip back to its start.
		/// </summary>
		public void Rewind(string clip) { }
	}

	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }

	public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic }

	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64 }

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public RigidbodyConstraints constraints;

		/// <summary>
		/// Both moves here set the transform at once. Unity applies MovePosition and MoveRotation
		/// during the next physics step.
		/// </summary>
		public void MovePosition(Vector3 position) { transform.position = position; }

		public void MoveRotation(Quaternion rotation) { transform.rotation = rotation; }
	}

	public class Collider : Component
	{
	}

	public class Collision
	{
		public Collider collider;

		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public class Camera : Behaviour
	{
		public float[] layerCullDistances = new float[32];
	}

	public static class LayerMask
	{
		/// <summary>Layer names by number; the host names the project's own layers.</summary>
		public static readonly string[] names = new[] { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" }.Concat(new string[26]).ToArray();

		public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
	}

	public class ParticleEmitter : Component
	{
		private bool emitting = true;

		public bool emit
		{
			get { return emitting; }
			set { if (emitting != value) Engine.Print("ParticleEmitter.emit " + name + " " + value); emitting = value; }
		}
	}

	public class Texture : Object
	{
		public virtual int width { get { return 0; } }

		public virtual int height { get { return 0; } }
	}

	public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

	/// <summary>Pixels held in memory, row 0 at the bottom as in Unity.</summary>
	public class Texture2D : Texture
	{
		private readonly int w;
		private readonly int h;
		private readonly Color[] pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			w = width;
			h = height;
			pixels = Enumerable.Repeat(new Color(1f, 1f, 1f, 1f), width * height).ToArray();
		}

		public override int width { get { return w; } }

		public override int height { get { return h; } }

		public Color GetPixel(int x, int y) { return pixels[Mathf.Clamp(y, 0, h - 1) * w + Mathf.Clamp(x, 0, w - 1)]; }

		public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < w && y < h) pixels[y * w + x] = color; }


		/// <summary>Decodes a PNG or JPEG file's bytes.</summary>
		public static Texture2D Decode(byte[] data)
		{
			StbImageSharp.ImageResult image = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
			Texture2D t = new Texture2D(image.Width, image.Height);
			for (int y = 0; y < image.Height; y++)
				for (int x = 0; x < image.Width; x++)
				{
					int i = ((image.Height - 1 - y) * image.Width + x) * 4;
					t.pixels[y * image.Width + x] = new Color32(image.Data[i], image.Data[i + 1], image.Data[i + 2], image.Data[i + 3]);
				}
			return t;
		}
	}

	public class Sprite : Object { }

	public class Material : Object
	{
		private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

		public Color GetColor(string propertyName) { return colors.TryGetValue(propertyName, out Color c) ? c : Color.white; }

		public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}

	public class MeshRenderer : Component
	{
		public Material material;
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class GUIStyleState
	{
		public Color textColor;
		public Texture2D background;
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	/// <summary>Immediate GUI: a button prints when it first shows, and is pressed by the host's mouse release inside it.</summary>
	public static class GUI
	{
		private static HashSet<string> shown = new HashSet<string>();
		private static HashSet<string> drawn = new HashSet<string>();

		internal static void BeginFrame() { drawn = new HashSet<string>(); }

		internal static void EndFrame() { shown = drawn; }

		/// <summary>
		/// The style argument is ignored and nothing is drawn. Unity draws the button with that
		/// style.
		/// </summary>
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			string key = text + position;
			if (drawn.Add(key) && !shown.Contains(key)) Engine.Print("GUI.Button \"" + text + "\" " + position);
			Vector3 m = Input.mousePosition;
			bool pressed = Input.GetMouseButtonUp(0) && position.Contains(new Vector2(m.x, Screen.height - m.y));
			if (pressed) Engine.Print("GUI.Button \"" + text + "\" pressed");
			return pressed;
		}
	}

	/// <summary>
	/// Reads files and file:// URLs at once. An http(s) URL is fetched only when WWW_HOSTS (host=address:port, comma
	/// separated) points its host at this machine; otherwise it ends with an error.
	/// </summary>
	public class WWW
	{
		public static readonly Dictionary<string, string> hosts = (Environment.GetEnvironmentVariable("WWW_HOSTS") ?? "")
			.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('=')).Where(p => p.Length == 2).ToDictionary(p => p[0].Trim(), p => p[1].Trim());

		private static readonly HttpClient client = new HttpClient();
		private readonly Task<byte[]> fetch;
		private byte[] data;
		private string failure;

		public WWW(string url)
		{
			Uri uri = new Uri(url, UriKind.RelativeOrAbsolute);
			if (!uri.IsAbsoluteUri || uri.IsFile)
			{
				string path = uri.IsAbsoluteUri ? uri.LocalPath : url;
				if (File.Exists(path)) data = File.ReadAllBytes(path);
				else failure = "Couldn't open file " + path;
			}
			else if (hosts.TryGetValue(uri.Host, out string address))
				fetch = client.GetByteArrayAsync(uri.Scheme.Replace("https", "http") + "://" + address + uri.PathAndQuery);
			else failure = "Cannot resolve destination host: " + uri.Host;
		}

		public bool isDone { get { return fetch == null || fetch.IsCompleted; } }

		private byte[] Data
		{
			get
			{
				if (data == null && fetch != null && fetch.IsCompleted)
				{
					if (fetch.IsCompletedSuccessfully) data = fetch.Result;
					else failure = failure ?? fetch.Exception.GetBaseException().Message;
				}
				return data;
			}
		}

		public string error { get { return Data == null ? failure ?? "Not done" : null; } }

		public string text { get { return Data == null ? "" : System.Text.Encoding.UTF8.GetString(Data); } }

		public Texture2D texture { get { return Data == null ? null : Texture2D.Decode(Data); } }
	}

	/// <summary>The Android bridge: a call only prints; nothing answers or calls back into the game.</summary>
	public class AndroidJavaObject : IDisposable
	{
		protected readonly string className;

		public AndroidJavaObject(string className, params object[] args) { this.className = className; }

		public void CallStatic(string methodName, params object[] args)
		{
			Engine.Print("Android " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }

		public T GetStatic<T>(string fieldName) where T : AndroidJavaObject
		{
			Engine.Print("Android " + className + "." + fieldName);
			return (T)new AndroidJavaObject(className + "." + fieldName);
		}
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

	[AttributeUsage(AttributeTargets.Field)]
	public class MinAttribute : Attribute { public MinAttribute(float min) { } }

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public enum RuntimeInitializeLoadType { BeforeSceneLoad }

	/// <summary>Marks a static method that the engine runs once, before its first scene load.</summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class RuntimeInitializeOnLoadMethodAttribute : Attribute
	{
		public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType) { }
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class Image : MonoBehaviour
	{
		public Sprite sprite;
		public float fillAmount = 1f;

		public Transform rectTransform { get { return transform; } }
	}

	public class Toggle : MonoBehaviour
	{
		public UnityEngine.Events.UnityEvent<bool> onValueChanged = new UnityEngine.Events.UnityEvent<bool>();
		private bool on;

		/// <summary>A change, from a tap or a script, calls the onValueChanged listeners.</summary>
		public bool isOn { get { return on; } set { if (on == value) return; on = value; onValueChanged.Invoke(value); } }
	}

	public class Slider : MonoBehaviour
	{
		public float value;
	}

	public class Button : MonoBehaviour { }
}
