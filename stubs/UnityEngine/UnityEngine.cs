// A stand-in for the Unity engine, not the engine: only the members that the gallery's scripts call,
// each doing its plain work, and the engine's own part of running scripts (Engine).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		/// <summary>
		/// Components compare exactly here, unlike Unity, whose == also counts vectors within a
		/// tiny distance of each other as equal.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public override string ToString() => "(" + x + ", " + y + ", " + z + ")";
	}

	public struct Rect
	{
		public float x, y, width, height;
	}

	public struct Color
	{
		public float r, g, b, a;
		public static Color black => new Color { a = 1 };
	}

	public enum KeyCode { F3, Escape }

	public enum TextAnchor { UpperLeft, UpperRight }

	public class Component
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
	}

	public class MonoBehaviour : Component
	{
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Transform parent;
		/// <summary>
		/// Parent positions are only added here; Unity also applies each parent's rotation and
		/// scale.
		/// </summary>
		public Vector3 position => parent == null ? localPosition : parent.position + localPosition;
	}

	public class MeshRenderer : Component
	{
		public Rendering.ShadowCastingMode shadowCastingMode;
	}

	public class BoxCollider : Component
	{
	}

	public class AudioSource : Component
	{
		float level;

		public float volume
		{
			get => level;
			set => level = Math.Clamp(value, 0, 1);
		}
	}

	public class GameObject
	{
		public string name;
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf { get; private set; } = true;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) => activeSelf = value;

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		static IEnumerable<GameObject> active => Engine.objects.Where(o => o.activeInHierarchy);

		public static GameObject Find(string name) => active.FirstOrDefault(o => o.name == name);

		/// <summary>
		/// Any tag may be asked for here and an unmatched one gives null, unlike Unity, which
		/// throws for a tag not defined in the project.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => active.FirstOrDefault(o => o.tag == tag);

		public static GameObject[] FindGameObjectsWithTag(string tag) => active.Where(o => o.tag == tag).ToArray();
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float unscaledDeltaTime { get; internal set; }
		/// <summary>
		/// Not capped here, unlike Unity, which limits deltaTime to Time.maximumDeltaTime.
		/// </summary>
		public static float deltaTime => unscaledDeltaTime * timeScale;
	}

	public static class Input
	{
		internal static KeyCode[] keysDown = new KeyCode[0];
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

		public static float GetAxisRaw(string axisName) => axes[axisName];
	}

	// The player's settings come from the entry assembly's Product, Version and Company.
	public static class Application
	{
		static readonly Assembly player = Assembly.GetEntryAssembly();
		internal static bool quit;
		public static string productName => player?.GetCustomAttribute<AssemblyProductAttribute>()?.Product;
		public static string version => player?.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion;
		public static string companyName => player?.GetCustomAttribute<AssemblyCompanyAttribute>()?.Company;
		public static string unityVersion = "stand-in";
		/// <summary>
		/// Fixed false here; in Unity it is read-only and is false only when the build was altered
		/// after it was built.
		/// </summary>
		public static bool genuine = false;

		public static void Quit() => quit = true;
	}

	public static class Screen
	{
		public static int width = 1920, height = 1080;
	}

	public static class Debug
	{
		public static bool isDebugBuild = true;
	}

	public class Font
	{
		public int lineHeight;

		public static Font CreateDynamicFontFromOSFont(string fontname, int size) => new Font { lineHeight = size };
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
	}

	public class GUISkin
	{
		public Font font;
		public GUIStyle label = new GUIStyle();
	}

	// The renderer: each label is one line of standard output, set to the right of 80 columns for
	// UpperRight.
	public static class GUI
	{
		public static int depth;
		public static GUISkin skin = new GUISkin();
		public static Color contentColor;

		public static void Label(Rect position, string text) => Console.WriteLine(skin.label.alignment == TextAnchor.UpperRight ? text.PadLeft(80) : text);
	}

	// The engine's own part: keeps the GameObjects that are made and runs frames of their scripts.
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

		public static void NewScene()
		{
			objects.Clear();
			started.Clear();
			Application.quit = false;
		}

		// Start on each new MonoBehaviour, then Update on each, then OnGUI on each; the keys are down
		// for this frame alone. Answers false once the player has quit.
		public static bool Frame(float seconds, float horizontal, float vertical, params KeyCode[] keys)
		{
			Time.unscaledDeltaTime = seconds;
			Input.keysDown = keys;
			Input.axes["Horizontal"] = horizontal;
			Input.axes["Vertical"] = vertical;
			var behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			foreach (var method in new[] { "Start", "Update", "OnGUI" })
			{
				foreach (var behaviour in behaviours)
				{
					if (method != "Start" || started.Add(behaviour))
					{
						// Each hook runs once a frame here; Unity calls OnGUI several times a
						// frame, once per GUI event.
						behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
					}
				}
			}
			return !Application.quit;
		}
	}
}

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { On, TwoSided }
}
