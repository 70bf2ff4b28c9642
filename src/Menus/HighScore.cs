/*
 * Drives the high score menu: it pages through an online leaderboard eight rows at a time, shows
 * which players reached a chosen score, and submits the local best score under a stored player
 * name. The data is held in Parse classes. GameScore holds each player's best score.
 * LastActiveScoreNames holds, per score value, the name shown on the board. The GUI methods only
 * set mode and offset fields and start coroutines on the game object. Those coroutines fill the
 * shared scores list and clear the isUpdatingScore or isSubmittingScore flags that the GUI reads
 * each frame. Submitting first asks for a name through the touch keyboard when none is stored,
 * then shows a confirm view, then runs a chain of queries and saves.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Parse;
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Menus
{
	/// <summary>
	/// High Scores Menu.
	/// </summary>
	public class HighScore : Menu
	{
		public enum ScoreDisplayMode { HighScores, ScoreHistory };

		/// <summary>
		/// Appended to the editor name each time the name is changed in the editor, giving
		/// EditorUser0, EditorUser1 and so on.
		/// </summary>
		private static int editorUsernameCounter = 0;
		/// <summary>
		/// When true, OnGUI draws the confirm view instead of the board, but only while the
		/// manager's current menu index is 0.
		/// </summary>
		private bool submitConfirm = false;
		/// <summary>
		/// Row offset of the page being shown, in either display mode.
		/// </summary>
		private int startHighScore = 0;
		/// <summary>
		/// Remembers the high score page offset while score history is shown, so the back button
		/// returns to the same page.
		/// </summary>
		private int startHighScoreGet = 0;
		private ScoreDisplayMode scoreDisplayMode = ScoreDisplayMode.HighScores;
		private List<HighScoreData> scores = new List<HighScoreData>();
		/// <summary>
		/// Best score stored for this player on the server, or -1 if there is no row or no fetch
		/// has finished.
		/// </summary>
		private int currentUserScore = -1;

		private bool hasMoreScoresNext = true;
		/// <summary>
		/// An empty string means no result yet, so the confirm view shows the wait text.
		/// </summary>
		private string submitResultMessage = string.Empty;
		/// <summary>
		/// The score whose players are listed in ScoreHistory mode.
		/// </summary>
		private int scoreHistoryScore = -1;

		private static string editorUsername = "EditorUser";

		/// <summary>
		/// Gets or sets the username.
		/// </summary>
		/// <value>The username.</value>
		public static string username {
			// In the editor the name comes from a static field, so PlayerPrefs are never read or
			// written there.
			get {
				string _username = null;
				if (Application.isEditor)
					return editorUsername;
				else if (PlayerPrefs.HasKey("Username"))
					_username = PlayerPrefs.GetString("Username");
							
				return _username;
			} 
			// The editor branch stores the value as given, with none of the filtering below.
			set {
				if (Application.isEditor) {
					editorUsername = value;
					return;
				}

				string filteredString = string.Empty;
				// Drops tabs, newlines and other whitespace but keeps plain spaces; for example "
				// Ann\t  Lee  " becomes "  Ann  Lee  ", then trims and collapses to "Ann Lee".
				foreach (char c in value) {
					if (char.IsWhiteSpace(c) && c != ' ')
						continue;

					filteredString += c;
				}

				filteredString = filteredString.Trim();
				while (filteredString.Contains("  "))
					filteredString = filteredString.Replace("  ", " ");

				// Truncation runs after trimming, so a name cut at 12 characters can still end in
				// a space.
				if (filteredString.Length > 12)
					filteredString = filteredString.Substring(0, 12);

				//no name
				if (filteredString == " " || filteredString == string.Empty)
					filteredString = null;

				// A blank result deletes the stored key, so hasUsername becomes false.
				if (filteredString == null) {
					//Delete	
					if (PlayerPrefs.HasKey("Username"))
						PlayerPrefs.DeleteKey("Username");
				}
				else {
					//Save
					PlayerPrefs.SetString("Username", filteredString);
				}
			}
		}

		/// <summary>
		/// Gets a value indicating whether this <see cref="Menus.HighScore"/> has username.
		/// </summary>
		/// <value><c>true</c> if has username; otherwise, <c>false</c>.</value>
		public static bool hasUsername {
			get {
				return username != null && username != string.Empty;

			}

		}

		/// <summary>
		/// Gets a value indicating whether this instance is updating score.
		/// </summary>
		/// <value><c>true</c> if this instance is updating score; otherwise, <c>false</c>.</value>
		public bool isUpdatingScore {
			get;
			private set;
		}

		/// <summary>
		/// Gets a value indicating whether this instance is submitting score.
		/// </summary>
		/// <value><c>true</c> if this instance is submitting score; otherwise, <c>false</c>.</value>
		public bool isSubmittingScore {
			get;
			private set;
		}

		public override void OnSwitchTo()
		{
			// Hides the banner ad while this menu is open; OnSwitchFrom shows it again.
			game.gmScript.bannerView.Hide();
			// Each visit starts at the first page of the high score mode.
			startHighScore = 0;
			startHighScoreGet = startHighScore;
			scoreDisplayMode = ScoreDisplayMode.HighScores;
			StartUpdatingHighScore(startHighScore, 8);
		}

		public override void OnSwitchFrom()
		{
			game.gmScript.bannerView.Show();
		}

		public override void Update()
		{	
		}

		public override void OnGUI()
		{	
			//Display
			if (!submitConfirm)
				DoGUI();

			if (submitConfirm) {
				// Leaves the confirm view if another menu has become current, so the board is
				// drawn in its place.
				if (manager.currentMenuIndex != 0) {
					submitConfirm = false;
					DoGUI();
				}
				else
					DoSubmitConfirmGUI();
			}
		}

		private void DoGUI()
		{
			// Shows the stored name, or the localized no-name text when there is none.
			string noVid = Locale.noVID;
			if (hasUsername)
				noVid = username;

			float centered_width = Screen.width / 2f;
			// Reserves half the screen width so the columns below centre within it; row widths are
			// fractions of this value.
			GUILayoutUtility.GetRect(centered_width, 0);

			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();

			GUILayout.BeginVertical();

			// The title shows the loading text while a fetch runs, otherwise the mode title or the
			// chosen score.
			if (isUpdatingScore) {
				GUILayout.Label(GUIExt.ColorString(Locale.upding, 1f), "Label");
			}
			else if (scoreDisplayMode == ScoreDisplayMode.HighScores) {
				GUILayout.Label(GUIExt.ColorString(Locale.scoreL, 1f), "Label");
			}
			else if (scoreDisplayMode == ScoreDisplayMode.ScoreHistory) {
				GUILayout.Label(GUIExt.ColorString(scoreHistoryScore.ToString(), 1f), "Label");
			}
			

			GUIStyle scoreButton = new GUIStyle(GUI.skin.label);
			scoreButton.fontSize = (int)(scoreButton.fontSize * 0.75f);
			for (int i = 0; i < scores.Count; i++) {
				HighScoreData data = scores[i];
				// Row colours cycle through the dot colours by index.
				Color color = GUIExt.GetDotColor(i % GUIExt.dotColorCount);
				GUI.color = color;			
				if (scoreDisplayMode == ScoreDisplayMode.HighScores) {
					GUILayout.BeginHorizontal(GUILayout.MaxWidth(centered_width));
					bool pressedRow = false;
					// The row whose score equals this player's stored score is tinted.
					if (data.score == currentUserScore)
						pressedRow |= GUILayout.Button(GUIExt.ColorString(data.username), scoreButton, GUILayout.Width(centered_width * 0.78f));
					else
						pressedRow |= GUILayout.Button(data.username, scoreButton, GUILayout.Width(centered_width * 0.78f));
					GUILayout.Space(centered_width * 0.04f);
					pressedRow |= GUILayout.Button(data.score.ToString(), scoreButton, GUILayout.Width(centered_width * 0.18f));

					// Both the name and the score cell act as one button; pressing either lists
					// every player at that score. This resets the offset to 0 but leaves
					// startHighScoreGet unchanged.
					if (pressedRow) {
						scoreDisplayMode = ScoreDisplayMode.ScoreHistory;
						startHighScore = 0;
						scoreHistoryScore = data.score;
						scores.Clear();
						StartUpdatingScoreHistory(startHighScore, 8);
					}

					GUILayout.EndHorizontal();
				}
				else if (scoreDisplayMode == ScoreDisplayMode.ScoreHistory) {
					if (username == data.username)
						GUILayout.Label(GUIExt.ColorString(data.username), scoreButton);
					else
						GUILayout.Label(data.username, scoreButton);
				}
			}

			GUI.color = Color.white;

			GUILayout.FlexibleSpace();
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();

			// A hidden arrow is a single space, so the button still takes its place in the layout;
			// the checks below ignore presses on it. Arrows also hide while a fetch runs, which
			// blocks a second page request from stacking on the first.
			string arrowUp = (startHighScore == 0 || isUpdatingScore) ? " " : "\u25b2";//up arrow
			string arrowDown = (!hasMoreScoresNext || isUpdatingScore) ? " " : "\u25bc";//down arrow


			// The back button exists only in history mode and reloads the high score page saved in
			// startHighScoreGet.
			if (scoreDisplayMode == ScoreDisplayMode.ScoreHistory)
			if (GUILayout.Button("\u25c4", "Score")) {				
				scoreDisplayMode = ScoreDisplayMode.HighScores;
				startHighScore = startHighScoreGet;
				scores.Clear();
				StartUpdatingHighScore(startHighScore, 8);
			}

			GUILayout.FlexibleSpace();
			if (GUILayout.Button(arrowUp, "Score") && arrowUp != " ") {
				if (scoreDisplayMode == ScoreDisplayMode.ScoreHistory) {
					// Moves back one page of eight, clamped at 0; for example offset 16 becomes 8,
					// and offset 0 shows no up arrow.
					startHighScore = Mathf.Max(startHighScore - 8, 0);
					StartUpdatingScoreHistory(startHighScore, 8);
				}
				else {
					startHighScore = Mathf.Max(startHighScore - 8, 0);
					// In high score mode the saved offset follows the visible one.
					startHighScoreGet = startHighScore;
					StartUpdatingHighScore(startHighScore, 8);
				}
			}
			GUILayout.FlexibleSpace();

			if (GUILayout.Button(arrowDown, "Score") && arrowDown != " ") {

				if (scoreDisplayMode == ScoreDisplayMode.ScoreHistory) {
					// Moving down is allowed only when the last fetch found a row beyond the
					// current eight.
					startHighScore = startHighScore + 8;
					StartUpdatingScoreHistory(startHighScore, 8);
				}
				else {
					startHighScore = startHighScore + 8;
					startHighScoreGet = startHighScore;
					StartUpdatingHighScore(startHighScore, 8);
				}
			}
			GUILayout.FlexibleSpace();

			GUILayout.EndHorizontal();
			GUILayout.EndVertical();


			GUILayout.FlexibleSpace();
			GUILayout.BeginVertical();



			//total score
			GUI.color = GUIExt.GetDotColor(0);
			GUILayout.Label("\n" + Locale.totalDots, scoreButton);
			GUI.color = GUIExt.GetDotColor(1);
			GUILayout.Label(Game.totDots.ToString(), scoreButton);

			//total rounds
			GUI.color = GUIExt.GetDotColor(2);
			GUILayout.Label(Locale.totalRnds, scoreButton);
			GUI.color = GUIExt.GetDotColor(3);
			GUILayout.Label(Game.totRounds.ToString(), scoreButton);

			GUI.color = Color.white;

			GUILayout.FlexibleSpace();
			GUILayout.Label(GUIExt.ColorString(noVid, 1f), "Label");
			GUILayout.Label(GUIExt.ColorString(Locale.scored + Game.highScore, 1f), "Label");
			GUILayout.FlexibleSpace();
			//SubmitScoreMenu
			if (GUILayout.Button(GUIExt.ColorString(Locale.subScore, 1f), "Label")) {
				game.GetComponent<AudioSource>().PlayOneShot(game.dotAudio[3]);
				// Submitting first makes sure a name exists; see GoToSubmitConfirm.
				game.StartCoroutine(GoToSubmitConfirm());
			}

			GUILayout.FlexibleSpace();
			GUILayout.FlexibleSpace();	

			GUILayout.EndVertical();
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();

		}

		private void DoSubmitConfirmGUI()
		{
			GUILayout.FlexibleSpace();
			string noVid = Locale.noVID;
			if (hasUsername)
				noVid = username;

			GUILayout.Label(GUIExt.ColorString(noVid, 1f), "Button");
			GUILayout.Label(GUIExt.ColorString(Locale.scored + Game.highScore, 1f), "Button");

			GUILayout.FlexibleSpace();

			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();

			// While a submit runs, the buttons are replaced by the result message, or by the wait
			// text until a result is set.
			if (isSubmittingScore) {

				if (submitResultMessage != string.Empty) {
					GUILayout.Label(GUIExt.ColorString(submitResultMessage, 1f));
				}
				else {
					GUILayout.Label(GUIExt.ColorString(Locale.plzWait, 1f));
				}
			}
			else {
				// Clears the previous result each frame the buttons are shown, so the next submit
				// starts with the wait text.
				submitResultMessage = string.Empty;

				if (GUILayout.Button(GUIExt.ColorString(Locale.confirm, 1f))) {
					game.GetComponent<AudioSource>().PlayOneShot(game.dotAudio[3]);
					game.StartCoroutine(StartSubmitScore());
				}

				GUILayout.FlexibleSpace();
			
				if (GUILayout.Button(GUIExt.ColorString(Locale.cancel, 1f))) {
					game.GetComponent<AudioSource>().PlayOneShot(game.dotAudio[2]);
					submitConfirm = false;
					// Cancel leaves the confirm view and reloads the current page.
					StartUpdatingHighScore(startHighScore, 8);
				}
			}
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();

			// The name can only be changed while no submit is running.
			if (!isSubmittingScore) {
				if (GUILayout.Button(GUIExt.ColorString(Locale.changeNm, 1f))) {
					game.GetComponent<AudioSource>().PlayOneShot(game.dotAudio[3]);

					if (Application.isEditor) {
						editorUsername = "EditorUser" + editorUsernameCounter;
						editorUsernameCounter++;
					}
					else
						game.StartCoroutine(TypeInUserName()); 
				}
			}

			GUILayout.FlexibleSpace();

		}

		#region High Score & Submit

		/// <summary>
		/// Starts the updating high score.
		/// </summary>
		/// <param name="start">Start.</param>
		/// <param name="count">Count.</param>
		public void StartUpdatingHighScore(int start, int count)
		{
			// Runs on the game object because this menu is not itself the component that owns
			// coroutines.
			game.StartCoroutine(UpdateHighScores(start, count));
		}

		/// <summary>
		/// Updates the high scores.
		/// </summary>
		/// <returns>The high scores.</returns>
		/// <param name="start">Start.</param>
		/// <param name="count">Count.</param>
		private IEnumerator UpdateHighScores(int start, int count)
		{
			Debug.Log("Updating High Scores" + Game.highScore);
			// Stays true until a fetch succeeds; the retry path below leaves it set.
			isUpdatingScore = true;
			//QUERY
			List<ParseObject> highScoreList = null;
			ParseObject userObject = null;

			//Check for internet
			WWW internetChecker = new WWW("https://www.google.com");
			yield return internetChecker;

			Debug.Log(internetChecker.text);
			Debug.Log(internetChecker.error);

			//gotten score  
			ParseQuery<ParseObject> query = ParseObject.GetQuery("GameScore").WhereEqualTo("username", username);
			// Looks up this player's own row so that matching rows on the board can be marked.
			yield return game.StartCoroutine(DoQueryFirst(query, delegate(ParseObject parseObject) { 
				userObject = parseObject;
				Debug.Log("userObject = " + userObject);
			})); 

			currentUserScore = -1;
			if (userObject != null)
				currentUserScore = userObject.Get<int>("score");

			// Fetches one row more than a page and skips rows with no name. The extra row only
			// tells whether a next page exists; for example count 8 with 9 rows back shows 8 and
			// enables the down arrow.
			query = ParseObject.GetQuery("LastActiveScoreNames").WhereNotEqualTo("username", null).OrderByDescending("score").Skip(start).Limit(count + 1);
			yield return game.StartCoroutine(DoQuery(query, delegate(IEnumerable<ParseObject> parseObjects) { 

				if (parseObjects != null) {
					highScoreList = parseObjects.ToList();
					Debug.Log("parseObject = " + parseObjects + " highScoreList = " + highScoreList);
				}
				else 
					Debug.Log("High score parseObject is null.");
				 
			})); 

			// A failed find gives a null list, and the method starts again with the same range.
			if (highScoreList == null) {
				StartUpdatingHighScore(start, count);
				Debug.Log("High score list is null.");
				yield break;
			}

			scores.Clear();
			// At most eight rows are shown, regardless of count.
			for (int i = 0; i < Mathf.Min(highScoreList.Count, 8); i++) {
				string myUser = highScoreList[i].Get<string>("username");
				int myScore = highScoreList[i].Get<int>("score");

				HighScoreData scoreData = new HighScoreData();
				scoreData.username = myUser;
				scoreData.score = myScore;
				// A row at this player's score shows the local name, even if the server row names
				// someone else at that score.
				if (myScore == currentUserScore)
					scoreData.username = username;

				scores.Add(scoreData);
			}

			if (highScoreList.Count > count)
				hasMoreScoresNext = true;
			else
				hasMoreScoresNext = false;		
			isUpdatingScore = false;
		}

		/// <summary>
		/// Starts the updating score history.
		/// </summary>
		/// <param name="start">Start.</param>
		/// <param name="count">Count.</param>
		public void StartUpdatingScoreHistory(int start, int count)
		{
			// Same pattern as StartUpdatingHighScore, for the list of players at
			// scoreHistoryScore.
			game.StartCoroutine(UpdateScoreHistory(start, count));
		}

		/// <summary>
		/// Updates the score history.
		/// </summary>
		/// <returns>The score history.</returns>
		/// <param name="start">Start.</param>
		/// <param name="count">Count.</param>
		private IEnumerator UpdateScoreHistory(int start, int count)
		{
			isUpdatingScore = true;
			//QUERY
			List<ParseObject> highScoreList = null;

			// Lists players who hold exactly the chosen score, newest update first, with one extra
			// row for the next-page check.
			ParseQuery<ParseObject> query = ParseObject.GetQuery("GameScore").WhereEqualTo("score", scoreHistoryScore).OrderByDescending("updatedAt").Skip(start).Limit(count + 1);
			yield return game.StartCoroutine(DoQuery(query, delegate(IEnumerable<ParseObject> parseObjects) { 

				if (parseObjects != null) {
					highScoreList = parseObjects.ToList();
				}
					
			})); 
			
			// A failed find restarts the same page, as in UpdateHighScores.
			if (highScoreList == null) {
				StartUpdatingScoreHistory(start, count);
				yield break;
			}

			scores.Clear();
			// History rows carry only a name; the score is the chosen one shown in the title.
			for (int i = 0; i < Mathf.Min(highScoreList.Count, 8); i++) {
				string myUser = highScoreList[i].Get<string>("username");

				HighScoreData scoreData = new HighScoreData();

				scoreData.username = myUser;

				scores.Add(scoreData);
			}

			if (highScoreList.Count > count)
				hasMoreScoresNext = true;
			else
				hasMoreScoresNext = false;
			
			isUpdatingScore = false;
		}

		/// <summary>
		/// Opens the confirm view only once a name exists; if the keyboard is cancelled or yields a
		/// blank name, the menu stays on the board.
		/// </summary>
		private IEnumerator GoToSubmitConfirm()
		{			
			if (!hasUsername) {
				yield return game.StartCoroutine(TypeInUserName());				
			}
			
			if (!hasUsername)
				yield break;
			
			submitConfirm = true;
		}

		/// <summary>
		/// Runs when the player confirms. Whatever the outcome, it then refreshes the current page
		/// and closes the confirm view.
		/// </summary>
		private IEnumerator StartSubmitScore()
		{
			if (!hasUsername) {
				yield return game.StartCoroutine(TypeInUserName());
			}

			if (hasUsername) {
				Debug.Log("Start Submit");
				// Waits for the whole submit, including its message delay, so the result stays on
				// screen before the view closes.
				yield return game.StartCoroutine(SubmitScore());
			}

			//Update
			StartUpdatingHighScore(startHighScore, 8);
			submitConfirm = false;
		}

		/// <summary>
		/// Types in user name.
		/// </summary>
		/// <returns>The in user name.</returns>
		private IEnumerator TypeInUserName()
		{
			Debug.Log("Showing Keyboard");
			// Opens the touch keyboard with the localized placeholder and checks it once per frame
			// until it reports done.
			TouchScreenKeyboard keyboard = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.Default, false, false, false, false, Locale.less12);
			while (keyboard != null) {

				if (keyboard.done) {
					Debug.Log("Done Showing Keyboard");
					if (!keyboard.wasCanceled)
						username = keyboard.text;
					keyboard = null;
				}					

				yield return 0;
			}
		}

		/// <summary>
		/// Submits the score.
		/// </summary>
		/// <returns>The score.</returns>
		public IEnumerator SubmitScore()
		{						
			//QUERY
			isSubmittingScore = true;
			Debug.Log("Submitting");
			submitResultMessage = string.Empty;

			ParseObject userObject = null;
			// Set only when the query callback runs, so a failed query leaves it false; a missing
			// row still sets it.
			bool answered = false;

			ParseQuery<ParseObject> query = ParseObject.GetQuery("GameScore").WhereEqualTo("username", username);
			yield return game.StartCoroutine 
				(DoQueryFirst
			(query, delegate(ParseObject parseObject) { 
				userObject = parseObject;
				answered = true;
			})); 
			
			if (!answered) {
				submitResultMessage = Locale.submitMsgFail;
				yield return new WaitForSeconds(4f);
				isSubmittingScore = false;
				yield break;
			}

			// A player with no row gets a new one starting at 0, so any positive local best will
			// be submitted.
			if (userObject == null) {
				//create new user				
				userObject = new ParseObject("GameScore");
				userObject ["username"] = username;				
				userObject ["score"] = 0L;
			}

			int previousScore = userObject.Get<int>("score");
			// Nothing is saved when the stored score is already at least the local best. Instead a
			// notice naming the stored score shows for five seconds, in Chinese (two variants
			// chosen by chineseTSswitch), Japanese or English by system language.
			if (previousScore >= Game.highScore) {
				Debug.Log("Doesnt Need Submit");

				if (Application.systemLanguage.ToString() == "Chinese") {						
					if (Locale.chineseTSswitch == 1) {
						submitResultMessage = "此ID在高分榜已有\n更高分or同分(" + previousScore + ")的紀錄。";
					}
					else {
						submitResultMessage = "此ID在高分榜已有\n更高分or同分(" + previousScore + ")的纪录。";
					}
				}
				else if (Application.systemLanguage.ToString() == "Japanese") {
					submitResultMessage = "リーダーボードにこのIDは\nもっと高いか同じの得点(" + previousScore + ")を持っています。";
				}
				else {
					submitResultMessage = "A equal or higher score (" + previousScore + ")\n was already submitted under\n the same ID on the leaderboard.";				
				}

				yield return new WaitForSeconds(5f);

				isSubmittingScore = false;
				yield break;
			}

			// Here previousScore is below Game.highScore, so this stores the local best; for
			// example 50 and 80 store 80.
			userObject ["score"] = Mathf.Max(previousScore, Game.highScore);				
			Task saveTask = userObject.SaveAsync();

			while (!saveTask.IsCompleted)
				yield return 0;

			// A failed save of the player's score stops the submit before the board rows are
			// touched.
			if (saveTask.Exception != null) {
				Debug.Log("Submitting Filed");
				submitResultMessage = Locale.submitMsgFail;
				yield return new WaitForSeconds(4f);

				isSubmittingScore = false;
				yield break;
			}

			//QUERY
			ParseObject lastActiveScoreNameObject = null;

			answered = false;
			// The board row for the new score is found by score and reused, or created if missing,
			// and then names this player.
			query = ParseObject.GetQuery("LastActiveScoreNames").WhereEqualTo("score", Game.highScore);
			yield return game.StartCoroutine 
				(DoQueryFirst
			(query, delegate(ParseObject parseObject) { 
				lastActiveScoreNameObject = parseObject;
				answered = true;
			})); 

			if (!answered) {
				submitResultMessage = Locale.submitMsgFail;
				yield return new WaitForSeconds(4f);
				isSubmittingScore = false;
				yield break;
			}

			if (lastActiveScoreNameObject == null) {
				lastActiveScoreNameObject = new ParseObject("LastActiveScoreNames");
				lastActiveScoreNameObject ["score"] = Game.highScore;
			}

			lastActiveScoreNameObject ["username"] = username;
			Task lastActiveScoreNameSaveTask = lastActiveScoreNameObject.SaveAsync();

			while (!lastActiveScoreNameSaveTask.IsCompleted)
				yield return 0;
			// From here on, failures are collected in this flag instead of stopping, so the old
			// score's row is still updated.
			bool failed = lastActiveScoreNameSaveTask.Exception != null;


			//QUERY
			ParseObject previousLastActiveScoreNameObject = null;

			answered = false;
			// Finds the board row for the score this player just left, so it can be handed to
			// another player.
			query = ParseObject.GetQuery("LastActiveScoreNames").WhereEqualTo("score", previousScore);
			yield return game.StartCoroutine 
				(DoQueryFirst
			(query, delegate(ParseObject parseObject) { 
				previousLastActiveScoreNameObject = parseObject;
				answered = true;
			})); 
			failed |= !answered;

			if (previousLastActiveScoreNameObject != null) {
				//restore to last active name
				//QUERY
				ParseObject previousScoreObject = null;

				answered = false;
				// Picks the most recently updated player still at the old score. For example, if A
				// moves from 50 to 80 and B is at 50, the row for 50 now names B. If no one is
				// left there, the name is cleared and the board query skips that row.
				query = ParseObject.GetQuery("GameScore").OrderByDescending("updatedAt").WhereEqualTo("score", previousScore);
				yield return game.StartCoroutine 
					(DoQueryFirst
				(query, delegate(ParseObject parseObject) { 
					previousScoreObject = parseObject;
					answered = true;
				})); 

				if (previousScoreObject != null)
					previousLastActiveScoreNameObject ["username"] = previousScoreObject["username"];
				else if (answered)
					previousLastActiveScoreNameObject ["username"] = null;

				Task task = previousLastActiveScoreNameObject.SaveAsync();

				while (!task.IsCompleted)
					yield return 0;
				failed |= !answered || task.Exception != null;
			}

			Debug.Log("Done Submitting");

			// The success or failure message stays for four seconds while isSubmittingScore is
			// still true.
			submitResultMessage = failed ? Locale.submitMsgFail : Locale.submitMsg;
			yield return new WaitForSeconds(4f);
			isSubmittingScore = false;
		}

		/// <summary>
		/// Dos the query.
		/// </summary>
		/// <returns>The query.</returns>
		/// <param name="query">Query.</param>
		/// <param name="callback">Callback.</param>
		public IEnumerator DoQuery(ParseQuery<ParseObject> query, Action<IEnumerable<ParseObject>> callback)
		{
			IEnumerable<ParseObject> tmpObject = null;
			// The continuation runs even when the find fails; then reading Result throws inside
			// it, tmpObject stays null, and callers receive null.
			Task<IEnumerable<ParseObject> > start = query.FindAsync();
			Task done = start.ContinueWith(t => {
				tmpObject = t.Result;
			});
			// Polls once per frame so the main thread never blocks; the callback then runs on the
			// main thread.
			while (!done.IsCompleted)
				yield return 0;

			callback(tmpObject);
		}

		/// <summary>
		/// Dos the query first.
		/// </summary>
		/// <returns>The query first.</returns>
		/// <param name="query">Query.</param>
		/// <param name="callback">Callback.</param>
		public IEnumerator DoQueryFirst(ParseQuery<ParseObject> query, Action<ParseObject> callback)
		{
			ParseObject tmpObject = null;
			Task<ParseObject> start = query.FirstAsync();
			// As in DoQuery, a failed query throws inside the continuation, which makes
			// done.Exception non-null.
			Task done = start.ContinueWith(t => {
				tmpObject = t.Result;
			});
			while (!done.IsCompleted)
				yield return 0;

			// A failed query calls back nothing, so that callers tell it from no row.
			if (done.Exception == null)
				callback(tmpObject);
		}
		#endregion

	}
}
