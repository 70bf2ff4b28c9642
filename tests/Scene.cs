using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

// The engine's stand-in is one static world: one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// Starts the scene that the example builds, on its own preference and server files, and plays
	/// it with the example's commands. A test that derives from it fails on any exception that a
	/// message or coroutine raised.
	/// </summary>
	public abstract class Scene : IDisposable
	{
		static readonly string folder = Directory.CreateTempSubdirectory("dots-tests").FullName;
		readonly StringWriter output = new StringWriter();
		readonly TextWriter console = Console.Out;

		protected Scene()
		{
			// The test runner holds pool threads; the score server's continuations need one free
			// at once, as the player's main thread leaves them.
			ThreadPool.SetMinThreads(8, 8);
			Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(folder, Guid.NewGuid() + ".prefs.json"));
			Environment.SetEnvironmentVariable("PARSE_FILE", Path.Combine(folder, Guid.NewGuid() + ".parse.json"));
			Environment.SetEnvironmentVariable("PARSE_FAIL", null);
			Console.SetOut(output);
		}

		/// <summary>
		/// What the program printed so far.
		/// </summary>
		protected string printed { get { return output.ToString(); } }

		protected static Game game { get { return Game.current; } }

		protected static Dot[] dots { get { return UnityEngine.Object.FindObjectsOfType<Dot>().Where(d => !d.fadeSwitch).ToArray(); } }

		/// <summary>
		/// A new start on the same files: the menus' caches of PlayerPrefs begin empty, as in a new process.
		/// </summary>
		protected static void Start(SystemLanguage language = SystemLanguage.English, float seconds = 2f)
		{
			Driver.Reset();
			foreach (FieldInfo cache in typeof(Game).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)).Where(f => f.Name.StartsWith("cached")))
				cache.SetValue(null, -1);
			GUIExt.ClearColorStringCache();
			Program.BuildScene(language);
			Program.Run(seconds);
		}

		/// <summary>
		/// A typed command of the example, then its frames.
		/// </summary>
		protected static void Do(string command, float seconds = 2f)
		{
			Program.Do(command);
			Program.Run(seconds);
		}

		protected static void Shows(params string[] lines)
		{
			foreach (string line in lines)
				Assert.Contains(line, Driver.screen);
		}

		public void Dispose()
		{
			Console.SetOut(console);
			Assert.Equal(0, Driver.exceptions);
		}
	}
}
