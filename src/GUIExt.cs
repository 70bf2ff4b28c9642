/*
 * Static IMGUI helpers. They provide a lazily built 1x1 white texture for tinted fills, a
 * six-color dot palette brightened by the dotBrightness setting, colored buttons, and wrap-around
 * integer selectors drawn with GUILayout. They also build rich-text strings that give each
 * character the next palette color. Those strings are cached by text and opacity, so an entry
 * keeps the brightness that was in effect when it was built until ClearColorStringCache empties
 * the cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public static class GUIExt
{
	/// <summary>
	/// Maps the text to its built rich-text string; when an opacity was given, the key also holds a
	/// NUL and that opacity.
	/// </summary>
	static Dictionary<string, string> colorizedStringLookup = new Dictionary<string, string>();

	static Texture2D _whiteTex;
	public static Texture2D whiteTex
	{
		get
		{
			// Unity's overloaded bool test also rebuilds the texture after it has been destroyed,
			// not only on first use.
			if (!_whiteTex)
			{
				_whiteTex = new Texture2D(1, 1, TextureFormat.ARGB32, false);
				_whiteTex.SetPixel(0, 0, Color.white);
				_whiteTex.Apply();
			}
			return _whiteTex;
		}
	}

	static List<Color> dotColors;
	static GUIExt()
	{
		dotColors = new List<Color>();
		dotColors.Add(new Color(0.875f, 0.631f, 0.235f, 1f));
		dotColors.Add(new Color(0.853f, 0.833f, 0.257f, 1f) * 0.9f);
		dotColors.Add(new Color(0.6921f, 0.89f, 0.52199996f, 1f) * 0.9f);
		dotColors.Add(new Color(0.553f, 0.804f, 0.82f, 1f));
		dotColors.Add(new Color(0.875f, 0.635f, 0.733f, 1f));
		dotColors.Add(new Color(0.843f, 0.447f, 0.467f, 1f));

	}

	public static int dotColorCount { get { return dotColors.Count; } }

	public static Color GetDotColor(int index)
	{
		var color = dotColors[index];
    // A brightness of 0.5 leaves the color unchanged, 0 gives 0.85 and 1 gives 1.15; alpha is not
    // scaled.
    var mult = 1f + (Menus.Settings.dotBrightness - 0.5f) * 0.3f;
    color.r *= mult;
    color.g *= mult;
    color.b *= mult;
    return color;
	}

  public static void DrawFadeOverlay(float opacity)
  {
	  // Covers the whole screen in the main camera's background color, then resets GUI.color so
	  // later controls draw untinted.
	  Color color = Camera.main.backgroundColor;
	  color.a = opacity;
	  GUI.color = color;
	  GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), whiteTex);
	  GUI.color = Color.white;
  }

	public static bool LayoutColoredButton(GUIContent content, Color color, GUIStyle style, params GUILayoutOption[] options)
	{
		var orig = GUI.color;

		// Reserving the rect first lets the tinted empty button and the label share one area.
		var rect = GUILayoutUtility.GetRect(content, style, options);

		GUI.color = color;
		bool value = GUI.Button(rect, string.Empty, style);

		GUI.color = orig;

		// This copy has no state backgrounds, so it draws only the text, in the original
		// GUI.color, on top of the button.
		var textStyle = new GUIStyle(style);
		textStyle.normal.background = null;
		textStyle.active.background = null;
		textStyle.focused.background = null;
		textStyle.hover.background = null;

		GUI.Box(rect, content, textStyle);

		return value;
	}//End of LayoutColoredButton

	/// <summary>
	/// Scales sizes against a 1000-pixel screen height, e.g. 0.72 at 720 pixels.
	/// </summary>
	public static float scaleFactorEXT { get { return Screen.height / 1000f; } }

	public static int LayoutIntSelector3(int value, int count, string text, Color arrowColor)
	{
		GUILayout.BeginHorizontal();
		int delta = 0;

		var c = GUI.color;
		GUI.color = arrowColor;
		if (GUILayout.Button("◄"))
		{
			delta = -1;
		}
		GUI.color = c;

		if (GUILayout.Button(text))
		{
			delta = -1;
		}

		GUILayout.EndHorizontal();

		value += delta;
		// Stepping below 0 wraps to the last index, e.g. 4 when count is 5.
		if (value < 0)
		{
			value = count - 1;
		}
		if (value > count - 1)
		{
			value = 0;
		}
		return value;
	}//Button 1: wraps around to the last item


	public static int LayoutIntSelector2(int value, float width, Texture2D text2D, float height)
	{
		GUILayout.BeginHorizontal();
		int delta = 0;

		var c = GUI.color;
		// The width and height passed in are overwritten by the texture size times scaleFactorEXT.
		width = text2D.width * scaleFactorEXT;
		height = text2D.height * scaleFactorEXT;

		GUI.color = GUI.skin.GetStyle("Score").normal.textColor;

		GUI.color = c;

		if (GUILayout.Button(text2D, GUILayout.Width(width), GUILayout.Height(height)))
		{
			delta = -1;
		}

		GUI.color = GUI.skin.GetStyle("Score").normal.textColor;
		if (GUILayout.Button("►"))
		{
			delta = 1;
		}
		GUI.color = c;

		GUILayout.EndHorizontal();

		// Only 0 and 1 survive: -1 wraps to 1 and 2 wraps to 0.
		value += delta;
		if (value < 0)
		{
			value = 1;
		}
		if (value > 1)
		{
			value = 0;
		}
		return value;
	}//Button 2: wrap on or off

	public static int LayoutIntSelector(int value, int count, string text, Color arrowColor)
	{
		GUILayout.BeginHorizontal();
		int delta = 0;

		var c = GUI.color;
		GUI.color = arrowColor;
		if (GUILayout.Button("◄"))
		{
			delta = -1;
		}
		GUI.color = c;

		if (GUILayout.Button(text))
		{
			delta = -1;
		}

		GUI.color = arrowColor;
		if (GUILayout.Button("►"))
		{
			delta = 1;
		}
		GUI.color = c;

		GUILayout.EndHorizontal();

		// A click moves the index by one and wraps it, so with count 3, stepping right from 2
		// gives 0.
		value += delta;
		if (value < 0)
		{
			value = count - 1;
		}
		if (value > count - 1)
		{
			value = 0;
		}
		return value;
	}//End of LayoutIntSelector



  public static string ColorString(this string str)
  {
    // NaN stands for no opacity: the cache is keyed by the text alone and full alpha is used.
    return ColorString(str, float.NaN);
  }

  public static string ColorString(string str, float opacity)
  {
    string ret = null;
    var key = str;
    if (!float.IsNaN(opacity))
    {
      // Invariant culture keeps the key the same whatever the locale's decimal separator is.
      key += '\0' + opacity.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }
    else
    {
      opacity = 1f;
    }

    if (colorizedStringLookup.TryGetValue(key, out ret))
    {
      return ret;
    }
    var sb = new StringBuilder();

    for (int i=0; i < str.Length; i++)
    {
      // The palette cycles by character index, so with six colors the seventh character reuses the
      // first.
      var color = GetDotColor(i % dotColors.Count);
      color.a = opacity;
      sb.Append("<color=#");
      sb.Append(Color32ToHex(color));
      sb.Append(">");
      sb.Append(str[i]);
      sb.Append("</color>");
    }

    ret = sb.ToString();

    colorizedStringLookup.Add(key, ret);

    return ret;
  }//End of ColorString

  public static void ClearColorStringCache()
  {
    colorizedStringLookup.Clear();
  }//End of ClearColorStringCache

  public static string Color32ToHex(Color32 color)
  {
    byte[] bytes = new byte[4] {color.r, color.g, color.b, color.a};
    // BitConverter gives dash-separated byte pairs, so removing the dashes gives rrggbbaa; e.g.
    // opaque white gives ffffffff.
    return BitConverter.ToString(bytes).Replace("-", string.Empty).ToLower();
  }

  public static string Color32ToHexNoAlpha(Color32 color)
  {
    byte[] bytes = new byte[3] {color.r, color.g, color.b};
    // The color's own alpha is ignored and ff is always appended.
    return BitConverter.ToString(bytes).Replace("-", string.Empty).ToLower() + "ff";
  }
}//End of GUIExt
