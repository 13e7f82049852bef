// Stand-in for the Unity engine's services and plain components (Time, Input, Screen, Camera,
// PlayerPrefs, Resources, Application, WWW, Debug, SystemInfo, renderers, colliders, audio and
// texture placeholders, the Android bridge): only the members the game calls, doing the plain
// real thing, driven by the player stand-in (Player.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get { return UnityPlayer.time; } }
		public static float deltaTime { get { return UnityPlayer.deltaTime; } }
		public static float fixedDeltaTime { get { return UnityPlayer.fixedDeltaTime; } set { UnityPlayer.fixedDeltaTime = value; } }
	}

	// The mouse and the keyboard, as the typed commands of the player set them for one frame.
	public static class Input
	{
		internal static Vector3 mouse;
		internal static bool button, down, up, escape;
		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetMouseButtonDown(int b) { return b == 0 && down; }
		public static bool GetMouseButton(int b) { return b == 0 && button; }
		public static bool GetMouseButtonUp(int b) { return b == 0 && up; }
		public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Escape && escape; }
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 960; } }
		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class QualitySettings
	{
		public static void SetQualityLevel(int index) { }
	}

	public static class SystemInfo
	{
		public static int systemMemorySize { get { return 4096; } }
		public static string deviceName { get { return Environment.MachineName; } }
		public static string deviceModel { get { return "player-stand-in"; } }
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
		// One device per profile folder, so two players on one machine are two devices.
		public static string deviceUniqueIdentifier
		{
			get
			{
				uint h = 2166136261;
				foreach (char c in Application.persistentDataPath) h = (h ^ c) * 16777619;
				return h.ToString("x8");
			}
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Application
	{
		public static string persistentDataPath { get { return UnityPlayer.dataPath; } }
		public static void LoadLevel(string name) { UnityPlayer.LoadLevel(name); }
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
		public static void Quit() { UnityPlayer.Quit(); }
	}

	// Kept in a file under persistentDataPath, written at each change, so a choice survives a restart.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs
		{
			get
			{
				if (prefs == null)
				{
					prefs = new Dictionary<string, string>();
					string file = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
					if (File.Exists(file))
						foreach (string line in File.ReadAllLines(file))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0) prefs[line.Substring(0, tab)] = Uri.UnescapeDataString(line.Substring(tab + 1));
						}
				}
				return prefs;
			}
		}

		static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in prefs) lines.Add(kv.Key + "\t" + Uri.EscapeDataString(kv.Value));
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"), lines);
		}

		// Forgets what was read, so the next use reads the file again (a new start of the player).
		internal static void Reload() { prefs = null; }

		public static void SetString(string key, string value) { Prefs["s:" + key] = value ?? ""; Save(); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			string v;
			return Prefs.TryGetValue("s:" + key, out v) ? v : defaultValue;
		}
		public static void SetInt(string key, int value) { Prefs["i:" + key] = value.ToString(); Save(); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			string v;
			return Prefs.TryGetValue("i:" + key, out v) ? int.Parse(v) : defaultValue;
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		// The game's data files (src/Resources, copied beside the program) give TextAssets.
		public static Object Load(string path, Type systemTypeInstance)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
			if (systemTypeInstance == typeof(TextAsset))
				return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
			return null;
		}
	}

	public class Texture : Object { }

	public enum TextureFormat { DXT1 }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { }
	}

	// A blank placeholder: a sprite is only its name here.
	public class Sprite : Object
	{
		public Rect rect { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { name = "avatar", rect = rect };
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float volume { get; set; }
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Bounds bounds { get { return new Bounds { size = transform.localScale }; } }
	}

	public class SpriteRenderer : Renderer
	{
		// A renderer whose art the scene would give starts with a blank, unnamed sprite.
		public Sprite sprite { get; set; } = new Sprite();
		public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider { }

	public class TextMesh : Component
	{
		public string text { get; set; }
	}

	public class ParticleSystem : Component
	{
		public void Play() { }
	}

	public class Collision
	{
		public GameObject gameObject { get; set; }
	}

	// Every camera maps screen to world by one fixed linear rule: world = (screen - (640, 480)) / 40,
	// z kept as given (the screen is 1280 x 960).
	public class Camera : Behaviour
	{
		public Rect rect { get; set; }
		public static Camera main { get { return UnityPlayer.Find("Main Camera").GetComponent<Camera>(); } }
		public Vector3 ScreenToWorldPoint(Vector3 p) { return new Vector3((p.x - 640f) / 40f, (p.y - 480f) / 40f, p.z); }
		public Vector3 WorldToScreenPoint(Vector3 p) { return new Vector3(p.x * 40f + 640f, p.y * 40f + 480f, p.z); }
	}

	// Real HTTP: the coroutine that yields it waits until the answer (or the error) is in. Facebook
	// is a stand-in (stubs/Plugins/Facebook.cs): its profile pictures are not fetched (no picture).
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<string> task;

		public WWW(string url)
		{
			task = url.StartsWith("https://graph.facebook.com/") ? Task.FromResult("") : client.GetStringAsync(url);
		}

		internal bool isDone { get { return task.IsCompleted; } }
		public string text { get { return task.IsCompletedSuccessfully ? task.Result : ""; } }
		public string error { get { return task.IsFaulted ? task.Exception.GetBaseException().Message : null; } }
		public void LoadImageIntoTexture(Texture2D tex) { }
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
		public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s); }
	}

	// No Android device here: the bridge's calls do nothing.
	public class AndroidJavaObject
	{
		public void Call(string methodName, params object[] args) { }
		public FieldType GetStatic<FieldType>(string fieldName) where FieldType : new() { return new FieldType(); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }
	}
}
