// The engine's stand-in: its driver, which is not a Unity API. It plays the player loop (frames,
// messages, coroutines, destruction), the touch screen and the keyboard, and reads the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public static class Driver
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> destroying = new List<Object>();
		static readonly List<string> lines = new List<string>();
		static string clickText;
		static int clickNumber;
		static int buttons;
		static float fixedTime;

		/// <summary>
		/// Exceptions thrown by messages and coroutines since the last Reset.
		/// </summary>
		public static int exceptions { get; private set; }

		/// <summary>
		/// The last frame's GUI, a line each ("Button: text", "Label: text", "DrawTexture: [name]"),
		/// rich-text tags removed.
		/// </summary>
		public static List<string> screen { get { return lines.Select(Plain).ToList(); } }

		/// <summary>
		/// The same lines with their rich-text tags.
		/// </summary>
		public static List<string> richScreen { get { return lines.ToList(); } }

		/// <summary>
		/// The open keyboard's placeholder, or null when none is open.
		/// </summary>
		public static string keyboard { get { return TouchScreenKeyboard.open?.placeholder; } }

		/// <summary>
		/// Runs one frame: Start where due, FixedUpdate for each fixed step, Update, coroutines,
		/// OnGUI, then the destruction asked for.
		/// </summary>
		public static void Frame()
		{
			float step = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
			Time.frameCount++;
			Time.deltaTime = step;
			Time.timeSinceLevelLoad += step;
			foreach (var behaviour in Object.FindObjectsOfType<MonoBehaviour>().Where(b => !b.started)) {
				behaviour.started = true;
				behaviour.Send("Start");
			}
			for (; fixedTime + Time.fixedDeltaTime <= Time.timeSinceLevelLoad; fixedTime += Time.fixedDeltaTime)
				Send("FixedUpdate");
			Send("Update");
			foreach (var coroutine in coroutines.ToList().Where(c => c.ready))
				coroutine.Step();
			coroutines.RemoveAll(c => c.done);

			lines.Clear();
			buttons = 0;
			Event.current = new Event { type = Input.up ? EventType.MouseUp : EventType.Repaint };
			Send("OnGUI");
			if (clickText != null || clickNumber > 0)
				Console.WriteLine("no button " + (clickText ?? clickNumber.ToString()) + " on the screen");
			clickText = null;
			clickNumber = 0;

			foreach (var obj in destroying) {
				obj.destroyed = true;
				if (obj is GameObject gameObject) {
					objects.Remove(gameObject);
					gameObject.components.ForEach(c => c.destroyed = true);
				}
			}
			destroying.Clear();
			Input.down = Input.up = false;
		}

		static void Send(string message)
		{
			foreach (var behaviour in Object.FindObjectsOfType<MonoBehaviour>())
				behaviour.Send(message);
		}

		public static void Press(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0f);
			Input.down = Input.held = true;
		}

		public static void Move(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0f);
		}

		public static void Release()
		{
			Input.held = false;
			Input.up = true;
		}

		/// <summary>
		/// Clicks, in the next frame, the first button showing this text, blanks around it aside.
		/// </summary>
		public static void Click(string text)
		{
			clickText = text.Trim();
		}

		/// <summary>
		/// Clicks, in the next frame, the button with this number (from 1) on the screen.
		/// </summary>
		public static void Click(int number)
		{
			clickNumber = number;
		}

		public static void Type(string text)
		{
			Answer(text, false);
		}

		public static void Cancel()
		{
			Answer(string.Empty, true);
		}

		static void Answer(string text, bool canceled)
		{
			var keyboard = TouchScreenKeyboard.open;
			if (keyboard == null) {
				Console.WriteLine("no keyboard is open");
				return;
			}
			keyboard.text = text;
			keyboard.wasCanceled = canceled;
			keyboard.done = true;
			TouchScreenKeyboard.open = null;
		}

		internal static bool Record(string kind, string text)
		{
			lines.Add(kind + ": " + text);
			if (kind != "Button")
				return false;
			buttons++;
			bool clicked = buttons == clickNumber || Plain(text).Trim() == clickText;
			if (clicked) {
				clickText = null;
				clickNumber = 0;
			}
			return clicked && Event.current.type != EventType.Used;
		}

		static string Plain(string text)
		{
			return Regex.Replace(text, "</?color[^>]*>", string.Empty);
		}

		internal static void Fail(Exception e)
		{
			exceptions++;
			Console.WriteLine(e);
		}

		/// <summary>
		/// Empties the scene and sets the engine back as it was at launch.
		/// </summary>
		public static void Reset()
		{
			objects.Clear();
			coroutines.Clear();
			destroying.Clear();
			lines.Clear();
			clickText = null;
			clickNumber = 0;
			exceptions = 0;
			fixedTime = 0f;
			Time.frameCount = 0;
			Time.timeSinceLevelLoad = 0f;
			Input.down = Input.held = Input.up = false;
			Camera.main = null;
			Application.targetFrameRate = -1;
			Application.systemLanguage = SystemLanguage.English;
			TouchScreenKeyboard.open = null;
			GUI.color = Color.white;
			GUI.matrix = Matrix4x4.identity;
		}
	}
}
