using System.Linq;
using UnityEngine;
using Menus;

/// <summary>
/// Deals rounds of dots to tap: a tap scores, a cleared round deals the next, a miss ends the game
/// and returns to the title. The best score, the totals and the saved round persist in PlayerPrefs.
/// </summary>
public class Game : MonoBehaviour
{
	public static Game current;

	/// <summary>
	/// 0 tap, 1 miss, 2 to 4 the menu sounds.
	/// </summary>
	public AudioClip[] dotAudio;
	public GoogleMobileAdsDemoScript gmScript;
	public GUIState guiState = GUIState.Title;
	public int dotCount = 6;

	private int score;

	public static int highScore {
		get { return PlayerPrefs.GetInt("HighScore"); }
		set { PlayerPrefs.SetInt("HighScore", value); }
	}

	/// <summary>
	/// Rounds cleared in the game under way; from 2 on, the title offers to resume it.
	/// </summary>
	public static int savRnds {
		get { return PlayerPrefs.GetInt("SavRnds"); }
		set { PlayerPrefs.SetInt("SavRnds", value); }
	}

	public static int totDots {
		get { return PlayerPrefs.GetInt("TotDots"); }
		set { PlayerPrefs.SetInt("TotDots", value); }
	}

	public static int totRounds {
		get { return PlayerPrefs.GetInt("TotRounds"); }
		set { PlayerPrefs.SetInt("TotRounds", value); }
	}

	/// <summary>
	/// The score when the last round was cleared, where a resumed game starts.
	/// </summary>
	private static int savScore {
		get { return PlayerPrefs.GetInt("SavScore"); }
		set { PlayerPrefs.SetInt("SavScore", value); }
	}

	/// <summary>
	/// A press this close to a dot's centre taps it.
	/// </summary>
	private float tapRadius {
		get { return Screen.height / 20f; }
	}

	void Awake()
	{
		current = this;
		gmScript = GetComponent<GoogleMobileAdsDemoScript>();
	}

	void Start()
	{
		gmScript.RequestBanner();
		RestartTitleScreenFade();
	}

	void Update()
	{
		// Settings only stores these two choices; they are applied here.
		Camera.main.backgroundColor = Settings.backgroundColorState == 0 ? new Color(0.95f, 0.94f, 0.9f, 1f) : new Color(0.1f, 0.1f, 0.12f, 1f);
		GetComponent<AudioSource>().mute = Settings.soundState == 1;

		if (guiState == GUIState.Play && Input.GetMouseButtonDown(0)) {
			Tap(Input.mousePosition);
		}
	}

	void Tap(Vector2 point)
	{
		AudioSource audioSource = GetComponent<AudioSource>();
		foreach (Dot dot in LiveDots()) {
			if (Vector2.Distance(Camera.main.WorldToScreenPoint(dot.transform.position), point) > tapRadius) {
				continue;
			}
			score++;
			totDots++;
			audioSource.PlayOneShot(dotAudio[0]);
			dot.fadeSwitch = true;
			dot.StartFade();
			if (LiveDots().Length == 0) {
				totRounds++;
				savRnds++;
				savScore = score;
				RestartTitleScreenFade();
			}
			return;
		}
		// A press on no dot ends the game.
		audioSource.PlayOneShot(dotAudio[1]);
		highScore = Mathf.Max(highScore, score);
		savRnds = 0;
		guiState = GUIState.Title;
		dotCount = 6;
		RestartTitleScreenFade();
	}

	/// <summary>
	/// The dots of the current round: those not fading out.
	/// </summary>
	Dot[] LiveDots()
	{
		return FindObjectsOfType<Dot>().Where(dot => !dot.fadeSwitch).ToArray();
	}

	void OnGUI()
	{
		if (guiState == GUIState.Play) {
			GUILayout.Label(GUIExt.ColorString(Locale.scoress + " " + score));
		}
	}

	/// <summary>
	/// Fades out the dots on screen and fades in dotCount new ones at random points, at least the
	/// tap radius from each edge. Each round of a game is dealt the same way.
	/// </summary>
	public void RestartTitleScreenFade()
	{
		foreach (Dot dot in LiveDots()) {
			dot.fadeSwitch = true;
			dot.StartFade();
		}
		for (int i = 0; i < dotCount; i++) {
			Vector3 point = new Vector3(Random.Range(tapRadius, Screen.width - tapRadius), Random.Range(tapRadius, Screen.height - tapRadius), 0f);
			Dot dot = GameObject.CreatePrimitive(PrimitiveType.Sphere).AddComponent<Dot>();
			dot.transform.position = Camera.main.ScreenToWorldPoint(point);
			dot.color = GUIExt.GetDotColor(i % GUIExt.dotColorCount);
			dot.fadeSwitch = false;
			dot.StartFade();
		}
	}

	/// <summary>
	/// Resumes the saved game while savRnds is 2 or more, else starts a new one from 0.
	/// </summary>
	public void StartNewGame()
	{
		if (savRnds >= 2) {
			Play(savScore);
		} else {
			StartNew(0);
		}
	}

	public void StartNew24()
	{
		StartNew(24);
	}

	public void StartNew60()
	{
		StartNew(60);
	}

	public void StartNew117()
	{
		StartNew(117);
	}

	public void StartNew292()
	{
		StartNew(292);
	}

	void StartNew(int startScore)
	{
		savRnds = 0;
		Play(startScore);
	}

	void Play(int startScore)
	{
		score = startScore;
		guiState = GUIState.Play;
		RestartTitleScreenFade();
	}
}
