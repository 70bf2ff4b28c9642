// The engine's stand-in: immediate-mode GUI that draws nothing. Each button, label, box and texture
// of an OnGUI pass is recorded as a line of the frame's screen (Driver.screen); layout calls only
// keep the calls valid.
using System;
using System.Linq;

namespace UnityEngine
{
	public static class GUI
	{
		public static Color color = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static GUISkin skin = new GUISkin();

		/// <summary>
		/// True once, in the frame that Driver was asked to click it, unless that frame's event was used.
		/// </summary>
		public static bool Button(Rect position, string text) { return Driver.Record("Button", text); }

		public static bool Button(Rect position, Texture image) { return Driver.Record("Button", Shown(image)); }

		public static bool Button(Rect position, string text, GUIStyle style) { return Driver.Record("Button", text); }

		public static void Box(Rect position, GUIContent content, GUIStyle style) { Driver.Record("Box", content.text); }

		public static void DrawTexture(Rect position, Texture image) { Driver.Record("DrawTexture", Shown(image)); }

		internal static string Shown(Texture image) { return "[" + (image ? image.name : string.Empty) + "]"; }
	}

	public static class GUILayout
	{
		public static bool Button(string text, params GUILayoutOption[] options) { return Driver.Record("Button", text); }

		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return Driver.Record("Button", text); }

		public static bool Button(Texture image, params GUILayoutOption[] options) { return Driver.Record("Button", GUI.Shown(image)); }

		public static void Label(string text, params GUILayoutOption[] options) { Driver.Record("Label", text); }

		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { Driver.Record("Label", text); }

		public static void BeginHorizontal(params GUILayoutOption[] options) { }

		public static void EndHorizontal() { }

		public static void BeginVertical(params GUILayoutOption[] options) { }

		public static void EndVertical() { }

		public static void BeginArea(Rect screenRect) { }

		public static void EndArea() { }

		public static void FlexibleSpace() { }

		public static void Space(float pixels) { }

		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }

		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }

		public static GUILayoutOption MaxWidth(float maxWidth) { return new GUILayoutOption(); }
	}

	public sealed class GUILayoutOption { }

	public static class GUILayoutUtility
	{
		public static Rect GetRect(float width, float height, params GUILayoutOption[] options) { return new Rect(0f, 0f, width, height); }

		public static Rect GetRect(GUIContent content, GUIStyle style, params GUILayoutOption[] options)
		{
			Vector2 size = style.CalcSize(content);
			return new Rect(0f, 0f, size.x, size.y);
		}
	}

	public sealed class GUIContent
	{
		public string text;

		public GUIContent(string text) { this.text = text; }
	}

	public sealed class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;
	}

	public sealed class GUIStyle
	{
		public string name = string.Empty;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
		public GUIStyleState focused = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();

		public GUIStyle() { }

		public GUIStyle(GUIStyle other)
		{
			name = other.name;
			fontSize = other.fontSize;
			normal = Copy(other.normal);
			active = Copy(other.active);
			focused = Copy(other.focused);
			hover = Copy(other.hover);
		}

		static GUIStyleState Copy(GUIStyleState state)
		{
			return new GUIStyleState { background = state.background, textColor = state.textColor };
		}

		/// <summary>
		/// No font is measured: a character is 0.6 of the font size wide and a line 1.2 high.
		/// </summary>
		public Vector2 CalcSize(GUIContent content)
		{
			float size = fontSize > 0 ? fontSize : 13f;
			return new Vector2(content.text.Length * size * 0.6f, size * 1.2f);
		}

		/// <summary>
		/// The current skin's style of that name.
		/// </summary>
		public static implicit operator GUIStyle(string str)
		{
			return GUI.skin.GetStyle(str);
		}
	}

	public sealed class GUISkin : ScriptableObject
	{
		public GUIStyle button = new GUIStyle { name = "button" };
		public GUIStyle label = new GUIStyle { name = "label" };
		public GUIStyle box = new GUIStyle { name = "box" };
		public GUIStyle[] customStyles = new GUIStyle[0];

		/// <summary>
		/// Null when the skin has no style of that name; case is ignored.
		/// </summary>
		public GUIStyle GetStyle(string styleName)
		{
			return new[] { button, label, box }.Concat(customStyles).FirstOrDefault(s => string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase));
		}

		internal override Object Copy()
		{
			var copy = (GUISkin)base.Copy();
			copy.button = new GUIStyle(button);
			copy.label = new GUIStyle(label);
			copy.box = new GUIStyle(box);
			copy.customStyles = customStyles.Select(s => new GUIStyle(s)).ToArray();
			return copy;
		}
	}

	public enum EventType { MouseUp, Repaint, Used }

	public sealed class Event
	{
		/// <summary>
		/// MouseUp in the frame the mouse is released, else Repaint.
		/// </summary>
		public static Event current = new Event();

		public EventType type = EventType.Repaint;

		public void Use() { type = EventType.Used; }
	}
}
