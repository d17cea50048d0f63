// Stand-in for the rest of the Unity engine API that the scripts call: time, saved settings,
// levels, logging, input, web requests, and plain stand-ins for the renderer, audio and devices,
// which are not rebuilt (they hold their values and draw or play nothing).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get { return Engine.step * timeScale; } }
		public static float realtimeSinceStartup { get { return Engine.realtime; } }
	}

	/// <summary>Kept in memory; Save writes them to the file the host names.</summary>
	public static class PlayerPrefs
	{
		public class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store = new Store();
		static string path;

		/// <summary>The host's setting: reads the file if it is there, and Save writes it.</summary>
		public static void UseFile(string file)
		{
			path = file;
			store = File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) : new Store();
		}

		public static int GetInt(string key, int defaultValue = 0) { int v; return store.ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { store.ints[key] = value; }
		public static float GetFloat(string key, float defaultValue = 0f) { float v; return store.floats.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetFloat(string key, float value) { store.floats[key] = value; }
		public static string GetString(string key, string defaultValue = "") { string v; return store.strings.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetString(string key, string value) { store.strings[key] = value; }

		public static void Save()
		{
			if (path != null) File.WriteAllText(path, JsonSerializer.Serialize(store));
		}
	}

	public static class Application
	{
		public static int loadedLevel { get { return Engine.level; } }

		/// <summary>Carried out at the end of the frame.</summary>
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }

		public static void Quit() { Engine.Quit(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.console.WriteLine(message); }
		public static void LogError(object message) { Engine.console.WriteLine("Error: " + message); }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
	}

	/// <summary>The state the host sets for the next frame.</summary>
	public static class Input
	{
		public static float GetAxis(string axisName) { float v; return Engine.axes.TryGetValue(axisName, out v) ? v : 0f; }
		public static bool GetKeyDown(KeyCode key) { return Engine.keys.Contains(key); }
	}

	/// <summary>A real HTTP GET, run in the background while the frames go on.</summary>
	public sealed class WWW
	{
		static readonly HttpClient client = new HttpClient();
		volatile bool done;

		public string text { get; private set; }
		public string error { get; private set; }
		public bool isDone { get { return done; } }

		public WWW(string url)
		{
			Task.Run(async () =>
			{
				try
				{
					HttpResponseMessage response = await client.GetAsync(url);
					text = await response.Content.ReadAsStringAsync();
					if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
				catch (Exception e)
				{
					error = e.Message;
				}
				done = true;
			});
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get { return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Camera>()).FirstOrDefault(c => c.enabled); }
		}
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { }
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
		public void SetPixel(int x, int y, Color color) { }
		public void Apply() { }
	}

	public class Font : Object { }

	public class GUIStyle
	{
		public Font font;
		public int fontSize;
	}

	public class GUISkin
	{
		public GUIStyle label = new GUIStyle();
	}

	/// <summary>Draws nothing; Label records the text drawn this frame.</summary>
	public static class GUI
	{
		public static Color color = Color.white;
		public static GUISkin skin = new GUISkin();

		public static void DrawTexture(Rect position, Texture image) { }
		public static void Label(Rect position, string text) { Engine.guiLabels.Add(text); }
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public class Material
	{
		readonly Dictionary<string, Color> colours = new Dictionary<string, Color>();

		public void SetColor(string name, Color color) { colours[name] = color; }
		public Color GetColor(string name) { Color c; return colours.TryGetValue(name, out c) ? c : Color.white; }
	}

	public class MeshRenderer : Component
	{
		Material instance;

		public Material material { get { return instance ?? (instance = new Material()); } }
	}

	public class ParticleSystem : Component
	{
		public float emissionRate;
		public float startSpeed;
	}

	public class BoxCollider : Component { }

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type) { }
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = string.Empty;
	}
}

// Stand-in for the Unity Ads service: every rewarded video is ready once initialised and is
// watched to the end.
namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isSupported { get { return true; } }
		public static bool isInitialized { get; private set; }

		public static void Initialize(string appId, bool testMode) { isInitialized = true; }

		public static bool IsReady(string zoneId) { return isInitialized; }

		public static void Show(string zoneId, ShowOptions options)
		{
			Debug.Log("[Ads] rewarded video watched to the end");
			options.resultCallback(ShowResult.Finished);
		}
	}
}
