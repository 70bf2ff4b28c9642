// The engine's stand-in: the maths types of Unity that the game uses, defined as Unity defines them.
using System;
using System.Globalization;

namespace UnityEngine
{
	public static class Mathf
	{
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }

		public static float Clamp(float value, float min, float max) { return Math.Clamp(value, min, max); }

		public static int Clamp(int value, int min, int max) { return Math.Clamp(value, min, max); }

		public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }

		public static float Max(float a, float b) { return Math.Max(a, b); }

		public static int Max(int a, int b) { return Math.Max(a, b); }

		public static float Min(float a, float b) { return Math.Min(a, b); }

		public static int Min(int a, int b) { return Math.Min(a, b); }

		/// <summary>
		/// 1 for zero, as in Unity.
		/// </summary>
		public static float Sign(float f) { return f >= 0f ? 1f : -1f; }

		public static float Abs(float f) { return Math.Abs(f); }

		public static float Repeat(float t, float length) { return Clamp(t - (float)Math.Floor(t / length) * length, 0f, length); }

		public static float PingPong(float t, float length) { return length - Abs(Repeat(t, length * 2f) - length); }

		public static float SmoothStep(float from, float to, float t)
		{
			t = Clamp01(t);
			t = -2f * t * t * t + 3f * t * t;
			return to * t + from * (1f - t);
		}

		public static int RoundToInt(float f) { return (int)Math.Round(f); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		/// <summary>
		/// The result here is always below max, while Unity's float Range can return max itself.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }

		public static Color operator *(Color c, float f) { return new Color(c.r * f, c.g * f, c.b * f, c.a * f); }

		public static implicit operator Color32(Color c)
		{
			return new Color32(ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a));
		}

		static byte ToByte(float f) { return (byte)Math.Round(Mathf.Clamp01(f) * 255f); }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
		}
	}

	public struct Color32
	{
		public byte r, g, b, a;

		public Color32(byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static float Distance(Vector2 a, Vector2 b) { return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y)); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }

		public static Vector3 operator *(Vector3 v, float f) { return new Vector3(v.x * f, v.y * f, v.z * f); }

		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public static Quaternion identity { get { return new Quaternion { w = 1f }; } }
	}

	/// <summary>
	/// Row-major: m[row * 4 + column].
	/// </summary>
	public struct Matrix4x4
	{
		/// <summary>
		/// Copies of this struct share one array, unlike Unity's Matrix4x4, whose sixteen elements
		/// are copied with the value; and a default-constructed matrix has no array here, while
		/// Unity's holds zeros.
		/// </summary>
		float[] m;

		public static Matrix4x4 identity { get { return TRS(new Vector3(), Quaternion.identity, Vector3.one); } }

		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			float x = q.x, y = q.y, z = q.z, w = q.w;
			var rotation = new float[] {
				1f - 2f * (y * y + z * z), 2f * (x * y - z * w), 2f * (x * z + y * w),
				2f * (x * y + z * w), 1f - 2f * (x * x + z * z), 2f * (y * z - x * w),
				2f * (x * z - y * w), 2f * (y * z + x * w), 1f - 2f * (x * x + y * y) };
			var scale = new float[] { s.x, s.y, s.z };
			var translation = new float[] { pos.x, pos.y, pos.z };
			var result = new Matrix4x4 { m = new float[16] };
			for (int row = 0; row < 3; row++) {
				for (int column = 0; column < 3; column++)
					result.m[row * 4 + column] = rotation[row * 3 + column] * scale[column];
				result.m[row * 4 + 3] = translation[row];
			}
			result.m[15] = 1f;
			return result;
		}

		public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
		{
			var result = new Matrix4x4 { m = new float[16] };
			for (int row = 0; row < 4; row++)
				for (int column = 0; column < 4; column++)
					for (int k = 0; k < 4; k++)
						result.m[row * 4 + column] += a.m[row * 4 + k] * b.m[k * 4 + column];
			return result;
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}
}
