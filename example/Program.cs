using System;
using System.Linq;
using System.Threading;
using UnityEngine;

/// <summary>
/// The start: does the Unity player's and the scene's part. It builds the scene, runs its frames
/// and plays the typed commands, printing the screen after each.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		BuildScene(args.Length > 0 ? Enum.Parse<SystemLanguage>(args[0]) : SystemLanguage.English);
		Run(2f);
		PrintScreen();
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
			Do(line.Trim());
			Run(2f);
			PrintScreen();
		}
	}

	/// <summary>
	/// The scene: a camera, and the game's object, filled while inactive and then activated so
	/// that Awake runs as in a loaded scene.
	/// </summary>
	public static void BuildScene(SystemLanguage language)
	{
		Application.systemLanguage = language;
		new GameObject("Main Camera").AddComponent<Camera>();
		GameObject game = new GameObject("Game");
		game.SetActive(false);
		game.AddComponent<AudioSource>();
		game.AddComponent<Locale>();
		game.AddComponent<FpsSetter>();
		game.AddComponent<GoogleMobileAdsDemoScript>();
		game.AddComponent<Game>().dotAudio = new[] { "Tap", "Miss", "Back", "Click", "Go" }.Select(name => AudioClip.Create(name, 4410, 1, 44100, false)).ToArray();
		GUISkin skin = ScriptableObject.CreateInstance<GUISkin>();
		skin.button.fontSize = 30;
		skin.label.fontSize = 30;
		skin.customStyles = new[] {
			new GUIStyle { name = "Label2", fontSize = 30 },
			new GUIStyle { name = "Score", fontSize = 40, normal = { textColor = new Color(0.9f, 0.9f, 0.9f, 1f) } } };
		game.AddComponent<MenuManager>().skin = skin;
		game.SetActive(true);
	}

	/// <summary>
	/// One frame, and a millisecond of wall time so that background work can finish.
	/// </summary>
	public static void Step()
	{
		Driver.Frame();
		Thread.Sleep(1);
	}

	public static void Run(float seconds)
	{
		float end = Time.timeSinceLevelLoad + seconds;
		while (Time.timeSinceLevelLoad < end)
			Step();
	}

	public static void Do(string command)
	{
		string[] words = command.Split(' ', 2);
		string rest = words.Length > 1 ? words[1] : string.Empty;
		switch (words[0]) {
			case "click":
				if (int.TryParse(rest, out int number))
					Driver.Click(number);
				else
					Driver.Click(rest);
				break;
			case "drag":
				string[] drag = rest.Split(' ', 2);
				Driver.Press(Screen.width / 2f, Screen.height / 2f);
				Step();
				for (int i = 1; i <= 5; i++) {
					Driver.Move(Screen.width / 2f + float.Parse(drag[0]) * i / 5f, Screen.height / 2f);
					Step();
				}
				Driver.Release();
				if (drag.Length > 1)
					Driver.Click(drag[1]);
				break;
			case "tap":
				Vector3 point = rest == string.Empty ? FirstDot() : new Vector3(float.Parse(rest.Split(' ')[0]), float.Parse(rest.Split(' ')[1]), 0f);
				Driver.Press(point.x, point.y);
				Step();
				Driver.Release();
				break;
			case "type":
				Driver.Type(rest);
				break;
			case "cancel":
				Driver.Cancel();
				break;
			case "wait":
				Run(float.Parse(rest));
				break;
			default:
				Console.WriteLine("unknown command: " + command);
				break;
		}
	}

	/// <summary>
	/// The screen point of the first dot that is not fading out.
	/// </summary>
	static Vector3 FirstDot()
	{
		Dot dot = UnityEngine.Object.FindObjectsOfType<Dot>().First(d => !d.fadeSwitch);
		return Camera.main.WorldToScreenPoint(dot.transform.position);
	}

	public static void PrintScreen()
	{
		Console.WriteLine("--- background " + Camera.main.backgroundColor);
		foreach (Dot dot in UnityEngine.Object.FindObjectsOfType<Dot>()) {
			Vector3 point = Camera.main.WorldToScreenPoint(dot.transform.position);
			Console.WriteLine("dot at ({0:F0}, {1:F0}), alpha {2:F2}", point.x, point.y, dot.color.a);
		}
		int number = 0;
		foreach (string line in Driver.screen)
			Console.WriteLine((line.StartsWith("Button") ? ++number + ". " : "   ") + line.Replace("\n", "\n      "));
		if (Driver.keyboard != null)
			Console.WriteLine("keyboard open: " + Driver.keyboard);
	}
}
