// The engine's stand-in: the player's runtime as the game sees it (application, screen, time,
// input, saved preferences, resources, log, web requests, coroutines and the touch keyboard).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public enum SystemLanguage { English, Chinese, ChineseSimplified, ChineseTraditional, Japanese }

	public static class Application
	{
		public static SystemLanguage systemLanguage = SystemLanguage.English;

		/// <summary>
		/// -1 while unset: a frame then lasts 1/30 s, as on phones.
		/// </summary>
		public static int targetFrameRate = -1;

		public static bool isEditor { get { return false; } }

		public static void OpenURL(string url)
		{
			Console.WriteLine("open: " + url);
		}
	}

	public static class Screen
	{
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
	}

	public static class Time
	{
		public static float timeSinceLevelLoad { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get { return 0.02f; } }
		internal static int frameCount;
	}

	public static class Input
	{
		internal static bool down, held, up;

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }

		public static bool GetMouseButton(int button) { return button == 0 && held; }

		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
	}

	/// <summary>
	/// Kept in the JSON file that PLAYERPREFS_FILE names (playerprefs.json by default), read at
	/// first use and written at each change.
	/// </summary>
	public static class PlayerPrefs
	{
		static string file;
		static Dictionary<string, object> values;

		static Dictionary<string, object> Values()
		{
			string name = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.json";
			if (name != file) {
				file = name;
				values = new Dictionary<string, object>();
				if (File.Exists(file)) {
					foreach (var property in JsonDocument.Parse(File.ReadAllText(file)).RootElement.EnumerateObject())
						values[property.Name] = property.Value.ValueKind == JsonValueKind.Number ? property.Value.GetInt32() : property.Value.GetString();
				}
			}
			return values;
		}

		static void Set(string key, object value)
		{
			if (Values().TryGetValue(key, out object old) && old.Equals(value))
				return;
			values[key] = value;
			Write();
		}

		static void Write()
		{
			File.WriteAllText(file, JsonSerializer.Serialize(values));
		}

		public static bool HasKey(string key) { return Values().ContainsKey(key); }

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Values().TryGetValue(key, out object value) && value is int i ? i : defaultValue;
		}

		public static string GetString(string key)
		{
			return Values().TryGetValue(key, out object value) && value is string s ? s : string.Empty;
		}

		public static void SetInt(string key, int value) { Set(key, value); }

		public static void SetString(string key, string value) { Set(key, value); }

		public static void DeleteKey(string key)
		{
			if (Values().Remove(key))
				Write();
		}
	}

	public static class Resources
	{
		/// <summary>
		/// A texture from Resources/NAME.png beside the assembly, sized as its PNG header says; null
		/// when there is none.
		/// </summary>
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
			if (!File.Exists(file))
				return null;
			byte[] png = File.ReadAllBytes(file);
			return new Texture2D(BigEndian(png, 16), BigEndian(png, 20), TextureFormat.ARGB32, false) { name = path };
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path) as T;
		}

		static int BigEndian(byte[] bytes, int offset)
		{
			return bytes[offset] << 24 | bytes[offset + 1] << 16 | bytes[offset + 2] << 8 | bytes[offset + 3];
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	/// <summary>
	/// There is no network: the request is done at once, with no text and an error saying so.
	/// </summary>
	public sealed class WWW
	{
		public readonly string text = string.Empty;
		public readonly string error;

		public WWW(string url)
		{
			error = "no network here: " + url;
		}

		public bool isDone { get { return true; } }
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// A yield of null or 0 waits a frame, WaitForSeconds its game time, a Coroutine its end and
	/// a WWW until it is done.
	/// </summary>
	public sealed class Coroutine
	{
		readonly IEnumerator routine;
		internal bool done;
		object waitingFor;
		int frame;
		float time;

		internal Coroutine(IEnumerator routine)
		{
			this.routine = routine;
		}

		internal bool ready {
			get {
				if (waitingFor is WaitForSeconds wait)
					return Time.timeSinceLevelLoad >= time + wait.seconds;
				if (waitingFor is Coroutine other)
					return other.done;
				if (waitingFor is WWW www)
					return www.isDone;
				return Time.frameCount > frame;
			}
		}

		internal void Step()
		{
			try {
				done = !routine.MoveNext();
			}
			catch (Exception e) {
				done = true;
				Driver.Fail(e);
			}
			waitingFor = done ? null : routine.Current;
			frame = Time.frameCount;
			time = Time.timeSinceLevelLoad;
		}
	}

	public enum TouchScreenKeyboardType { Default }

	/// <summary>
	/// One keyboard at a time; Driver types into it or cancels it.
	/// </summary>
	public sealed class TouchScreenKeyboard
	{
		internal static TouchScreenKeyboard open;
		internal string placeholder;

		public string text = string.Empty;
		public bool done;
		public bool wasCanceled;

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder)
		{
			open = new TouchScreenKeyboard { text = text, placeholder = textPlaceholder };
			return open;
		}
	}
}
