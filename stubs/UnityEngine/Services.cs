// Stand-in for the engine (Unity): time, input, prefs, application, resources, logging and the
// few scene components the scripts name (camera, collider, animation), called members only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1f;
		public static int frameCount { get; internal set; }
	}

	public enum KeyCode { Escape, UpArrow, DownArrow, LeftArrow, RightArrow }
	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> sDown = new HashSet<KeyCode>();
		/// <summary>Presses a key for the next frame (the host's 'key' line).</summary>
		public static void PressKey(KeyCode k) { sDown.Add(k); }
		internal static void EndFrame() { sDown.Clear(); }
		internal static void Clear() { sDown.Clear(); }
		public static bool GetKeyDown(KeyCode k) { return sDown.Contains(k); }
		public static int touchCount { get { return 0; } }
		public static Touch GetTouch(int i) { return new Touch(); }
		public static float GetAxis(string axis) { return 0f; }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> sValues;
		static string sLoadedFrom;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
		static Dictionary<string, string> Values
		{
			get
			{
				if (sValues == null || sLoadedFrom != FilePath)
				{
					sLoadedFrom = FilePath;
					sValues = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
				}
				return sValues;
			}
		}
		/// <summary>
		/// Each Set and DeleteKey rewrites the file at once, while Unity keeps changes in memory
		/// until Save or quit.
		/// </summary>
		static void Set(string key, string value) { Values[key] = value; Save(); }
		public static void SetString(string key, string value) { Set(key, "s" + value); }
		public static void SetInt(string key, int value) { Set(key, "i" + value); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string def) { return Values.TryGetValue(key, out string v) && v[0] == 's' ? v.Substring(1) : def; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int def) { return Values.TryGetValue(key, out string v) && v[0] == 'i' ? int.Parse(v.Substring(1)) : def; }
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
		}
	}

	public enum RuntimePlatform { Android }

	public static class Application
	{
		static string sDataPath;
		/// <summary>The folder for the game's files; the host or a test sets it.</summary>
		public static string persistentDataPath
		{
			get { return sDataPath ?? (sDataPath = Path.Combine(Path.GetTempPath(), "game-data")); }
			set { sDataPath = value; }
		}
		/// <summary>
		/// Fixed at Android, while Unity reports the platform actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isQuitting { get; internal set; }
		public static string loadedLevelName { get { return Engine.LoadedLevel; } }
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.LoadLevelAsync(name); }
		/// <summary>
		/// Only sets isQuitting and logs, while Unity closes the player.
		/// </summary>
		public static void Quit() { isQuitting = true; Debug.Log("Application.Quit"); }
	}

	public static class Screen
	{
		// A portrait phone, as the game is played.
		public static int width = 480;
		public static int height = 800;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)] public class HideInInspector : Attribute { }

	public class Texture2D : Object { }
	public class TextAsset : Object
	{
		public string text { get; internal set; }
		public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(text); } }
	}

	public static class Resources
	{
		/// <summary>The folder that holds the game's resources: Resources beside the program.</summary>
		public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

		/// <summary>
		/// Types other than TextAsset get a fresh placeholder even when a file exists, and a
		/// missing TextAsset gives null; Unity gives null for any asset it cannot find.
		/// </summary>
		public static Object Load(string path, Type type)
		{
			string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file != null && type == typeof(TextAsset))
				return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
			if (type == typeof(TextAsset)) return null;
			// Missing art and prefabs are blank placeholders.
			Engine.sMakingAssets++;
			try
			{
				GameObject go = new GameObject(Path.GetFileName(path), true) { mIsPlaceholder = true };
				if (typeof(Component).IsAssignableFrom(type) && type != typeof(Transform)) return go.GetComponent(type);
				return go;
			}
			finally { Engine.sMakingAssets--; }
		}
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// Ignores the point: the ray starts at the camera and runs along its forward axis, while
		/// Unity casts the ray through the given point.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(transform.position, transform.forward); }
	}
	public class Collider : Component { }
	public class BoxCollider : Collider { }

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}
	public struct RaycastHit
	{
		public Transform transform;
		public Collider collider;
		public Vector3 point;
	}
	public static class Physics
	{
		// No physics scene: a ray hits nothing.
		public static bool Raycast(Ray ray, out RaycastHit hit) { hit = new RaycastHit(); return false; }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { hit = new RaycastHit(); return false; }
	}

	public enum PlayMode { StopAll }
	public enum WrapMode { Once, Loop }
	public class AnimationState
	{
		public float length = 1f;
		public float speed = 1f;
		public WrapMode wrapMode;
	}
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> mStates = new Dictionary<string, AnimationState>();
		public string mPlaying;
		public AnimationState this[string clip]
		{
			// An unknown clip gets a new state of length 1, while Unity's indexer gives null.
			get { if (!mStates.TryGetValue(clip, out AnimationState s)) mStates[clip] = s = new AnimationState(); return s; }
		}
		public void CrossFade(string clip, float fade, PlayMode mode) { mPlaying = clip; }
	}

	public enum iPhoneMovieControlMode { CancelOnInput }
	public enum iPhoneMovieScalingMode { Fill }
	public static class iPhoneUtils
	{
		/// <summary>The movies asked for, in order; there is no video device, so each is logged.</summary>
		public static readonly List<string> PlayedMovies = new List<string>();
		public static void PlayMovie(string path, Color bgColor, iPhoneMovieControlMode controlMode, iPhoneMovieScalingMode scalingMode)
		{
			PlayedMovies.Add(path);
			Debug.Log("PlayMovie " + path);
		}
	}
}
