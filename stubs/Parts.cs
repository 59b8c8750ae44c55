// Stand-in for Unity's components and services (UnityEngine): renderers, texts, sound, colliders, camera,
// input, time, screen, application and player prefs. Data only where the game only sets and reads data.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object {}
	public class Sprite : Object {}
	public class AudioClip : Object {}

	public class Material
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		/// <summary>
		/// The property name is ignored, so the offset always goes to mainTextureOffset, whereas
		/// Unity sets the offset of the named texture.
		/// </summary>
		public void SetTextureOffset(string propertyName, Vector2 offset) { mainTextureOffset = offset; }
		internal Material Clone() { return (Material)MemberwiseClone(); }
	}

	public class Renderer : Behaviour
	{
		public Material material = new Material();

		internal override Component Copy()
		{
			var c = (Renderer)base.Copy();
			c.material = material.Clone();
			return c;
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Animator : Behaviour {}

	public class ParticleSystem : Component
	{
		/// <summary>
		/// This does nothing here, while Unity's Stop halts emission.
		/// </summary>
		public void Stop() {}
	}

	public class WaitForSeconds
	{
		public WaitForSeconds(float seconds) {}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1;
		public bool isPlaying;
		/// <summary>
		/// This only sets isPlaying, which stays true until Stop. Unity also plays the clip and
		/// clears isPlaying when the clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) {}
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) {}
	}

	public class AudioLowPassFilter : Behaviour {}
	public class AudioHighPassFilter : Behaviour {}

	public class Collider : Behaviour {}
	public class BoxCollider : Collider {}
	public class SphereCollider : Collider {}
	public class Collider2D : Behaviour {}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		public Vector2 center;

		internal bool Overlaps(BoxCollider2D other)
		{
			Vector3 s = transform.lossyScale, os = other.transform.lossyScale;
			Vector3 c = transform.position + Vector3.Scale(s, center), oc = other.transform.position + Vector3.Scale(os, other.center);
			return Math.Abs(c.x - oc.x) * 2 < Math.Abs(size.x * s.x) + Math.Abs(other.size.x * os.x)
				&& Math.Abs(c.y - oc.y) * 2 < Math.Abs(size.y * s.y) + Math.Abs(other.size.y * os.y);
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
	}

	// Orthographic camera: world units per pixel come from orthographicSize and Screen.height.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Player.scene)
					if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
				return null;
			}
		}

		float UnitsPerPixel { get { return 2 * orthographicSize / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z - c.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	// One pointer that is both the mouse (button 0) and a single touch; the host presses, moves and releases it.
	public static class Input
	{
		public static Vector3 mousePosition;
		internal static bool down, held, up, moved;
		static HashSet<string> keys = new HashSet<string>();

		internal static void Clear() { down = up = moved = false; keys.Clear(); }
		public static void PressKey(string name) { keys.Add(name); }
		public static bool GetKeyDown(string name) { return keys.Contains(name); }
		/// <summary>
		/// The button number is ignored, so every button reads as the one pointer, unlike Unity.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return down; }
		public static bool GetMouseButton(int button) { return held; }
		public static bool GetMouseButtonUp(int button) { return up; }
		public static int touchCount { get { return held || up ? 1 : 0; } }

		public static Touch GetTouch(int index)
		{
			var t = new Touch();
			t.position = mousePosition;
			t.phase = down ? TouchPhase.Began : up ? TouchPhase.Ended : moved ? TouchPhase.Moved : TouchPhase.Stationary;
			return t;
		}
	}

	public static class Time
	{
		public static float deltaTime, time, timeSinceLevelLoad;
		public static float timeScale = 1;
	}

	public static class Screen
	{
		public static int width = 720, height = 1280;
		public static float dpi = 320;
	}

	public static class SystemInfo
	{
		public static DeviceType deviceType = DeviceType.Handheld;
		public static string deviceModel = "Phone";
	}

	public static class Application
	{
		public static int loadedLevel, targetFrameRate;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static void LoadLevel(int index) { Player.LoadAtEndOfFrame(index); }
		/// <summary>
		/// This only writes the URL to the console instead of opening it as Unity does.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in this dictionary for the life of the process, while Unity's
		/// PlayerPrefs persist between runs.
		/// </summary>
		public static readonly SortedDictionary<string, int> saved = new SortedDictionary<string, int>();
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { int v; return saved.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { saved[key] = value; }
		public static void DeleteAll() { saved.Clear(); }
	}
}
