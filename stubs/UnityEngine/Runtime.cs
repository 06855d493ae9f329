// Stand-in for the Unity engine's runtime services: Time, Screen, Application (level loading), Input and Touch,
// PlayerPrefs (kept in a file between runs), Debug (readable lines), Resources, SystemInfo, Gizmos,
// and the yield instructions coroutines wait on.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time, deltaTime, realtimeSinceStartup, fixedTime;
		public static float timeScale = 1f;
		internal static float levelLoadTime;
		public static float timeSinceLevelLoad => time - levelLoadTime;
		internal static void Reset() { time = deltaTime = realtimeSinceStartup = fixedTime = levelLoadTime = 0; timeScale = 1f; }
		internal static void Advance(float step)
		{
			realtimeSinceStartup += step;
			deltaTime = step * timeScale;
			time += deltaTime;
			// fixedTime simply follows time here, whereas Unity advances it in fixed-timestep
			// increments.
			fixedTime = time;
		}
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, OSXWebPlayer, OSXDashboardPlayer, WindowsWebPlayer, WindowsEditor, IPhonePlayer, Android = 11 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		/// <summary>
		/// Platform is fixed to Android, and the editor and web player flags are fixed to false,
		/// unlike Unity, which reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static bool isEditor => false;
		public static bool isWebPlayer => false;
		public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string loadedLevelName { get; internal set; } = "";
		public static void LoadLevel(string name) => Engine.RequestLoad(name, false);
		public static AsyncOperation LoadLevelAsync(string name) => Engine.RequestLoad(name, false);
		public static AsyncOperation LoadLevelAdditiveAsync(string name) => Engine.RequestLoad(name, true);
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public float deltaTime;
		public int tapCount;
		public TouchPhase phase;
	}

	public static class Input
	{
		/// <summary>The touches of this frame, set by the host before each frame.</summary>
		public static Touch[] touches = new Touch[0];
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int i) => touches[i];
		/// <summary>
		/// Mouse queries here read only the first touch, and only button 0 can report true, unlike
		/// Unity on a desktop player, which reads the actual mouse.
		/// </summary>
		public static Vector3 mousePosition => touches.Length > 0 ? (Vector3)touches[0].position : Vector3.zero;
		public static bool GetMouseButtonDown(int button) => button == 0 && touches.Length > 0 && touches[0].phase == TouchPhase.Began;
		public static bool GetMouseButtonUp(int button) => button == 0 && touches.Length > 0 && touches[0].phase == TouchPhase.Ended;
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string path = "playerprefs.txt";

		/// <summary>The file the prefs are kept in; setting it reads that file.</summary>
		public static string FilePath
		{
			get => path;
			set { path = value; values = null; }
		}

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (File.Exists(path))
					foreach (string line in File.ReadAllLines(path))
					{
						string[] p = line.Split('\t', 3);
						if (p.Length < 3) continue;
						values[p[0]] = p[1] == "i" ? int.Parse(p[2], CultureInfo.InvariantCulture)
							: p[1] == "f" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2].Replace("\\n", "\n");
					}
				return values;
			}
		}

		/// <summary>
		/// Every set rewrites the whole file at once, whereas Unity writes PlayerPrefs to disk on
		/// Save or when the application quits.
		/// </summary>
		static void Set(string key, object value)
		{
			Values[key] = value;
			Save();
		}

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in Values)
				lines.Add(kv.Key + "\t" + (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t"
					+ (kv.Value is string s ? s.Replace("\n", "\\n") : Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
			File.WriteAllLines(path, lines);
		}

		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key) => GetFloat(key, 0f);
		public static float GetFloat(string key, float defaultValue) => Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value ?? "");
		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Print(Convert.ToString(message, CultureInfo.InvariantCulture));
		public static void Log(object message, Object context) => Log(message);
		public static void LogWarning(object message) => Engine.Print("Warning: " + message);
		public static void LogWarning(object message, Object context) => LogWarning(message);
		public static void LogError(object message) => Engine.Print("Error: " + message);
		public static void LogError(object message, Object context) => LogError(message);
		/// <summary>
		/// DrawLine and Break do nothing in this stub; in Unity they draw in the Scene view and
		/// pause the editor.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void Break() { }
	}

	public static class Resources
	{
		public static Object Load(string path) => Engine.LoadPrefab(path);
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object o = Engine.LoadPrefab(path);
			return systemTypeInstance.IsInstanceOfType(o) ? o : null;
		}
	}

	public static class SystemInfo
	{
		public static string graphicsDeviceName => "Stand-in renderer";
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal System.Collections.IEnumerator routine;
		internal string methodName;
		internal bool done;
		internal object wait;
		internal float resumeAt;
		internal int lastFrame;
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		/// <summary>
		/// Progress jumps straight from 0 to 1 in this stub, while Unity reports intermediate
		/// values during loading.
		/// </summary>
		public float progress => isDone ? 1f : 0f;
	}
}
