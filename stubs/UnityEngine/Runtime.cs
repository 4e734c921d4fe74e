// Stand-in for Unity's runtime services: Application, Time, PlayerPrefs, Debug, Input, Resources, and the
// plain components the scripts use (AudioSource, Renderer, Collider). No sound, rendering or physics.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum RuntimePlatform { LinuxPlayer, Android }

	public enum KeyCode { Escape }

	public static class Application
	{
		static string s_DataPath;

		// The setting UNITY_DATA_PATH, else the nearest "Assets" folder above the working directory.
		public static string dataPath
		{
			get { return s_DataPath ?? (s_DataPath = Environment.GetEnvironmentVariable("UNITY_DATA_PATH") ?? FindAssets()); }
			set { s_DataPath = value; }
		}

		public static string persistentDataPath { get { return dataPath; } }
		public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		// The level the code asked for last; its objects go at the end of the frame.
		public static string loadedLevelName { get; internal set; }
		public static bool quitRequested { get; private set; }

		public static void LoadLevel(string name)
		{
			Debug.Log("LoadLevel " + name);
			loadedLevelName = name;
			Host.s_PendingLevel = name;
		}

		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
		public static void Quit() { quitRequested = true; }

		static string FindAssets()
		{
			foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
				for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
					if (Directory.Exists(Path.Combine(d.FullName, "Assets", "StreamingAssets"))) return Path.Combine(d.FullName, "Assets");
			return Path.Combine(Directory.GetCurrentDirectory(), "Assets");
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static float time { get; internal set; }
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0) { object v; return s_Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { s_Values[key] = value; }
		public static void SetString(string key, string value) { s_Values[key] = value; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Input
	{
		// Keys held down; the host sets them.
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> s_Registered = new Dictionary<string, Object>();

		// The host registers an object (a prefab a test builds) for a path.
		public static void Register(string path, Object asset) { s_Registered[path] = asset; }

		// A registered object, else a file Assets/Resources/<path>.* (a clip), else null.
		public static Object Load(string path)
		{
			Object asset;
			if (s_Registered.TryGetValue(path, out asset)) return asset;
			string dir = Path.GetDirectoryName(Path.Combine(Application.dataPath, "Resources", path));
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			return file == null ? null : new AudioClip { name = Path.GetFileName(path), length = 0f };
		}

		public static void UnloadUnusedAssets() { }
	}

	public class AudioClip : Object
	{
		public float length { get; internal set; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
	}

	public class Material : Object
	{
	}

	public class Renderer : Component
	{
		public Material material { get; set; }
	}

	public class Collider : Component
	{
	}

	public sealed class WaitForSeconds
	{
		public WaitForSeconds(float seconds) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}
}
