/*
 * Drives the high-score board, page 0, one ◄ click from the title, against the Parse data in the
 * JSON file that PARSE_FILE names. Server writes that file before a test, and Find reads it back
 * through a Parse query, so each test can check both the board drawn and what was stored. The
 * LastActiveScoreNames rows give the name shown for each score, and the GameScore rows give each
 * name's own score and update time. PARSE_FAIL names a call that is to fail.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using Menus;
using Parse;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class HighScoreTests : Scene
	{
		/// <summary>
		/// Every row shares one default updatedAt, so a test gives its own value only where rows
		/// with equal scores must be ordered.
		/// </summary>
		static object Row(string username, int score, string updatedAt = "2026-01-01T00:00:00Z")
		{
			return new { username, score, updatedAt };
		}

		/// <summary>
		/// The whole file is replaced, so nothing from an earlier test survives.
		/// </summary>
		static void Server(object[] lastActiveScoreNames, object[] gameScores)
		{
			File.WriteAllText(Environment.GetEnvironmentVariable("PARSE_FILE"), JsonSerializer.Serialize(new { LastActiveScoreNames = lastActiveScoreNames, GameScore = gameScores }));
		}

		static ParseObject[] Find(string className, string key, object value)
		{
			// Result blocks on the query's task, so the test reads the stored rows after the
			// game's writes.
			return ParseObject.GetQuery(className).WhereEqualTo(key, value).FindAsync().Result.ToArray();
		}

		/// <summary>
		/// The texts of the drawn buttons in order, with the eight-character "Button: " prefix
		/// removed.
		/// </summary>
		static string[] buttons { get { return Driver.screen.Where(line => line.StartsWith("Button: ")).Select(line => line.Substring(8)).ToArray(); } }

		[Fact]
		public void TheBoardListsEightAPageBestFirstAndMarksThePlayersRow()
		{
			string[] names = { "Ann", "Bob", "Cy", "Dee", "Eve", "Fay", "Gus", "Hal", "Ivy", "Jo" };
			Server(names.Select((name, i) => Row(name, 100 - 10 * i)).ToArray(), new[] { Row("Me", 70) });
			PlayerPrefs.SetString("Username", "Me");
			Game.highScore = 70;
			Game.totDots = 123;
			Game.totRounds = 20;
			Start();
			Do("click ◄");
			// The page holds eight rows, each a name and then a score, best first. The row at 70
			// shows Me, the player, rather than Dee. On the first page the up slot is a blank
			// button, and ▼ appears because two rows remain.
			Assert.Equal(new[] { "►", "Ann", "100", "Bob", "90", "Cy", "80", "Me", "70", "Eve", "60", "Fay", "50", "Gus", "40", "Hal", "30", " ", "▼", "Submit Score" }, buttons);
			// Only the player's own row is drawn through ColorString; the others keep their plain
			// text.
			Assert.Contains("Button: " + GUIExt.ColorString("Me"), Driver.richScreen);
			Assert.Contains("Button: Ann", Driver.richScreen);
			Shows("Label: \nTotal Dots", "Label: 123", "Label: Total Rounds", "Label: 20", "Label: Me", "Label: Score: 70");
			Do("click ▼");
			// The second page holds the last two rows, with the up slot showing ▲ and a blank in
			// the down slot.
			Assert.Equal(new[] { "►", "Ivy", "20", "Jo", "10", "▲", " ", "Submit Score" }, buttons);
			Do("click ▲");
			Shows("Button: Ann");
		}

		[Fact]
		public void PressingARowListsTheNamesWithThatScoreNewestFirst()
		{
			Server(new[] { Row("Ann", 50), Row("Bob", 40) }, new[] { Row("Old", 50, "2026-01-01T00:00:00Z"), Row("Ann", 50, "2026-02-01T00:00:00Z"), Row("Bob", 40) });
			Start();
			Do("click ◄");
			Do("click Ann");
			// Pressing a row lists every name holding that score, newest updatedAt first, so Ann
			// comes before Old and Bob at 40 is left out.
			Assert.Equal(new[] { "DrawTexture: []", "Button: ►", "Label: 50", "Label: Ann", "Label: Old" }, Driver.screen.Take(5));
			Assert.DoesNotContain("Label: Bob", Driver.screen);
			Do("click ◄");
			Shows("Label: -High Scores-", "Button: Bob");
		}

		[Fact]
		public void SubmitAsksForANameWritesTheScoreAndHandsTheOldScoreToItsLastNameButNotAfterAFailedQuery()
		{
			Server(new[] { Row("Zed", 30) }, new[] { Row("Old", 30, "2026-01-01T00:00:00Z"), Row("Zed", 30, "2026-02-01T00:00:00Z") });
			Game.highScore = 40;
			Start();
			Do("click ◄");
			Do("click Submit Score");
			// With no saved username, Submit opens the keyboard at once, and its placeholder is
			// the length hint.
			Assert.Equal("Input 12 or less characters", Driver.keyboard);
			Do("type Zed");
			Assert.Equal(new[] { "►", "Confirm", "Cancel", "Change Name" }, buttons);
			Shows("Label: Zed", "Label: Score: 40");
			// With the first query failing, Confirm only shows the failure and Zed's stored score
			// stays at 30.
			Environment.SetEnvironmentVariable("PARSE_FAIL", "FirstAsync");
			Do("click Confirm");
			Shows("Label: New score failed to submit.\n Please check connection.");
			Assert.Equal(30, Find("GameScore", "username", "Zed").Single().Get<int>("score"));
			Environment.SetEnvironmentVariable("PARSE_FAIL", null);
			// The result message clears after three seconds, and the board comes back.
			Do("wait 3");
			Do("click Submit Score");
			Do("click Confirm");
			Shows("Label: New score submitted successfully.");
			Do("wait 3");
			Shows("Label: -High Scores-", "Button: Zed", "Button: 40", "Button: Old", "Button: 30");
			Assert.Equal(40, Find("GameScore", "username", "Zed").Single().Get<int>("score"));
			// Zed's row moves to 40, and the row at 30 passes to Old, the other name that still
			// holds that score.
			Assert.Equal("Zed", Find("LastActiveScoreNames", "score", 40).Single().Get<string>("username"));
			Assert.Equal("Old", Find("LastActiveScoreNames", "score", 30).Single().Get<string>("username"));
		}

		[Fact]
		public void ChangeNameAsksAgainCancellingKeepsTheNameAndCancelGoesBack()
		{
			PlayerPrefs.SetString("Username", "Zed");
			Start();
			Do("click ◄");
			Do("click Submit Score");
			// With a saved username, Submit goes straight to the confirm page, and no keyboard is
			// opened.
			Assert.Null(Driver.keyboard);
			Do("click Change Name");
			// A cancelled keyboard keeps the old name, while a typed name replaces it, and the
			// Cancel button keeps that name.
			Do("cancel");
			Shows("Label: Zed");
			Do("click Change Name");
			Do("type Amy");
			Shows("Label: Amy");
			Do("click Cancel");
			Shows("Label: -High Scores-", "Label: Amy", "Button: Submit Score");
		}

		[Theory]
		[InlineData(SystemLanguage.English, 1, "A equal or higher score (50)\n was already submitted under\n the same ID on the leaderboard.")]
		[InlineData(SystemLanguage.Japanese, 1, "リーダーボードにこのIDは\nもっと高いか同じの得点(50)を持っています。")]
		[InlineData(SystemLanguage.Chinese, 1, "此ID在高分榜已有\n更高分or同分(50)的紀錄。")]
		[InlineData(SystemLanguage.Chinese, 2, "此ID在高分榜已有\n更高分or同分(50)的纪录。")]
		public void ASubmitNotAboveTheStoredScoreShowsItsMessageAndWritesNothing(SystemLanguage language, int chineseVariant, string message)
		{
			Server(new[] { Row("Zed", 50) }, new[] { Row("Zed", 50) });
			PlayerPrefs.SetString("Username", "Zed");
			// In these tests, chineseTSswitch 1 gives Traditional and 2 gives Simplified text.
			PlayerPrefs.SetInt("chineseTSswitch", chineseVariant);
			Game.highScore = 50;
			Start(language);
			Do("click ◄");
			// The buttons are clicked by their Locale text, so the same steps work in every
			// language.
			Do("click " + Locale.subScore);
			Do("click " + Locale.confirm);
			Shows("Label: " + message);
			// The unchanged updatedAt shows that a score equal to the stored one writes nothing.
			Assert.Equal("2026-01-01T00:00:00Z", Find("GameScore", "username", "Zed").Single()["updatedAt"]);
		}

		[Theory]
		[InlineData("  Zed   the  Cat  ", "Zed the Cat")]
		[InlineData("Zed\tthe\nGreat", "ZedtheGreat")]
		[InlineData("Abcdefghijklmnop", "Abcdefghijkl")]
		[InlineData("   ", null)]
		public void TheNameIsCutTo12CharactersWithBlanksCollapsed(string typed, string saved)
		{
			PlayerPrefs.SetString("Username", "Old");
			// The setter trims the name, folds runs of spaces into one, drops tabs and line
			// breaks, and keeps 12 characters; the 16-letter name becomes its first twelve. A name
			// of blanks only becomes null and removes the saved name.
			HighScore.username = typed;
			Assert.Equal(saved, HighScore.username);
			Assert.Equal(saved != null, HighScore.hasUsername);
		}

		[Fact]
		public void TheBannerHidesOnTheBoardAndShowsAgainOnLeavingIt()
		{
			Start();
			Do("click ◄");
			Assert.Contains("banner: hidden", printed);
			Assert.DoesNotContain("banner: shown", printed);
			Do("click ►");
			// The search starts at the hide, so only a show that comes after it counts.
			Assert.Contains("banner: shown", printed.Substring(printed.IndexOf("banner: hidden")));
		}
	}
}
