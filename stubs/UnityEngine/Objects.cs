// The engine's stand-in: a plain replacement for the Unity objects and components that the game
// uses. Nothing is rendered; messages and coroutines are run by Driver.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name = string.Empty;
		internal bool destroyed;

		public static implicit operator bool(Object obj)
		{
			return obj != null && !obj.destroyed;
		}

		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			Driver.destroying.Add(obj);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)original.Copy();
		}

		internal virtual Object Copy()
		{
			return (Object)MemberwiseClone();
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Driver.objects.Where(o => o.active).SelectMany(o => o.components).OfType<T>().ToArray();
		}
	}

	public enum PrimitiveType { Sphere }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			Driver.objects.Add(this);
			AddComponent<Transform>();
		}

		public Transform transform { get { return GetComponent<Transform>(); } }

		/// <summary>
		/// Activating sends Awake to the behaviours that have not had it yet.
		/// </summary>
		public void SetActive(bool value)
		{
			active = value;
			if (value) {
				foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
					behaviour.Awaken();
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T();
			component.name = name;
			component.gameObject = this;
			components.Add(component);
			if (active && component is MonoBehaviour behaviour)
				behaviour.Awaken();
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Only the sphere is made: an object with a Renderer whose material is white.
		/// </summary>
		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			var obj = new GameObject(type.ToString());
			obj.AddComponent<Renderer>().material.SetColor("_Color", Color.white);
			return obj;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public sealed class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = Vector3.one;
	}

	public sealed class Renderer : Component
	{
		public Material material = new Material();
	}

	public sealed class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Color GetColor(string propertyName)
		{
			colors.TryGetValue(propertyName, out Color color);
			return color;
		}

		public void SetColor(string propertyName, Color color)
		{
			colors[propertyName] = color;
		}
	}

	/// <summary>
	/// One world unit is one pixel, so world and screen points are the same.
	/// </summary>
	public sealed class Camera : Component
	{
		public static Camera main;
		public Color backgroundColor;

		public Camera()
		{
			if (!main)
				main = this;
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }

		public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
	}

	public sealed class AudioSource : Component
	{
		public bool mute;

		/// <summary>
		/// There is no speaker: the clip's name is printed.
		/// </summary>
		public void PlayOneShot(AudioClip clip)
		{
			if (!mute)
				Console.WriteLine("sound: " + clip.name);
		}
	}

	public sealed class AudioClip : Object
	{
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name };
		}
	}

	public enum TextureFormat { ARGB32 }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public sealed class Texture2D : Texture
	{
		Color[] pixels;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
		}

		public void SetPixel(int x, int y, Color color)
		{
			pixels ??= new Color[width * height];
			pixels[y * width + x] = color;
		}

		public void Apply()
		{
			// There is no graphics card to upload the pixels to.
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new()
		{
			return new T();
		}
	}

	/// <summary>
	/// Its messages (Awake, Start, FixedUpdate, Update, OnGUI) are found by name, as Unity finds them.
	/// </summary>
	public class MonoBehaviour : Component
	{
		bool awoken;
		internal bool started;

		internal void Awaken()
		{
			if (awoken)
				return;
			awoken = true;
			Send("Awake");
		}

		internal void Send(string message)
		{
			var method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			try {
				method?.Invoke(this, null);
			}
			catch (TargetInvocationException e) {
				Driver.Fail(e.InnerException);
			}
		}

		/// <summary>
		/// Runs the routine to its first yield; Driver resumes it each frame once what it waits for is over.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var coroutine = new Coroutine(routine);
			coroutine.Step();
			if (!coroutine.done)
				Driver.coroutines.Add(coroutine);
			return coroutine;
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
