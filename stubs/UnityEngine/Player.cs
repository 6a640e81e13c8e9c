// Stand-in for Unity's player services: Time, Input, Screen, Application (levels), Resources,
// PlayerPrefs (kept in a plain text file), coroutine yield instructions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		internal static float scaledTime;
		internal static float realTime;
		internal static float scale = 1f;

		public static float deltaTime { get { return Engine.FrameTime * scale; } }
		public static float unscaledDeltaTime { get { return Engine.FrameTime; } }
		public static float realtimeSinceStartup { get { return realTime; } }

		public static float timeScale
		{
			get { return scale; }
			set { scale = value; }
		}
	}

	public enum KeyCode
	{
		Escape = 27
	}

	public static class Input
	{
		/// <summary>Escape is the Android back key, down in the frame where the host presses it.</summary>
		public static bool GetKeyDown(KeyCode key)
		{
			return key == KeyCode.Escape && Engine.backPressed;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// These are plain fields with a fixed 1280 by 720 size that any code may overwrite, unlike
		/// Unity's read-only values taken from the display.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
	}

	public enum RuntimePlatform
	{
		Android
	}

	public static class Application
	{
		/// <summary>
		/// This stub always reports Android, unlike Unity, which reports the platform the player
		/// runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static int loadedLevel { get { return Engine.loadedLevel; } }
		public static string loadedLevelName { get { return Engine.loadedLevelName; } }

		public static void LoadLevel(int index)
		{
			Engine.RequestLevel(index);
		}

		public static void LoadLevel(string name)
		{
			Engine.RequestLevel(Engine.LevelIndex(name));
		}

		public static AsyncOperation LoadLevelAdditiveAsync(string name)
		{
			return Engine.LoadAdditive(Engine.LevelIndex(name));
		}

		public static void OpenURL(string url)
		{
			// This stub only prints the address, unlike Unity, which opens it in a browser.
			Engine.Print("[open url] " + url);
		}

		public static void Quit()
		{
			Engine.Print("[quit]");
			Engine.QuitRequested = true;
		}
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			Object asset;
			return assets.TryGetValue(path, out asset) ? asset : null;
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			// This stub frees nothing and returns an operation that is already done, unlike Unity,
			// which unloads assets that nothing references.
			return new AsyncOperation { isDone = true, progress = 1f };
		}
	}

	/// <summary>Int, float and string values; Save writes them to Engine.PrefsFile, one key a line.</summary>
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }

		static T Get<T>(string key, T defaultValue)
		{
			object value;
			return values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }

		public static void Save()
		{
			if (Engine.PrefsFile == null)
				return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pair in values)
			{
				string type = pair.Value is int ? "int" : (pair.Value is float ? "float" : "string");
				lines.Add(type + "\t" + pair.Key + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
			}
			File.WriteAllLines(Engine.PrefsFile, lines);
		}

		internal static void Load()
		{
			values.Clear();
			if (Engine.PrefsFile == null || !File.Exists(Engine.PrefsFile))
				return;
			foreach (string line in File.ReadAllLines(Engine.PrefsFile))
			{
				string[] parts = line.Split(new[] { '\t' }, 3);
				if (parts.Length < 3)
					continue;
				if (parts[0] == "int")
					values[parts[1]] = int.Parse(parts[2], CultureInfo.InvariantCulture);
				else if (parts[0] == "float")
					values[parts[1]] = float.Parse(parts[2], CultureInfo.InvariantCulture);
				else
					values[parts[1]] = parts[2];
			}
		}
	}

	public class YieldInstruction
	{
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal System.Collections.IEnumerator routine;
		internal object waitingFor;
		internal int yieldFrame;
		internal float yieldTime;
		internal bool done;
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone;
		public float progress;
		internal int level;
	}
}
