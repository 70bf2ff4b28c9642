/*
 * Drives the title and the pages to its right through the Scene helpers: one ► click from the
 * title reaches the settings page, two reach the credits and three the sound credits. Settings are
 * checked both on screen and after a second Start, which shows what PlayerPrefs kept. Mark and
 * printedSince limit a check to the output after a point, and Opened lists the addresses the game
 * has opened so far.
 */
using System.Linq;
using Menus;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class MenuTests : Scene
	{
		/// <summary>
		/// What was printed from here on.
		/// </summary>
		int mark;
		/// <summary>
		/// The output after the length that Mark recorded.
		/// </summary>
		string printedSince { get { return printed.Substring(mark); } }

		void Mark()
		{
			mark = printed.Length;
		}

		[Theory]
		[InlineData(0, "", null)]
		[InlineData(6, "Lv0 N00b", null)]
		[InlineData(7, "Lv1 Drainee", null)]
		[InlineData(23, "Lv2  Dotter", null)]
		[InlineData(24, "Lv2  Dotter", "[Btn24]")]
		[InlineData(60, "Lv5 DSniper", "[Btn60]")]
		[InlineData(61, "Lv6 Dnight", "[Btn60]")]
		[InlineData(117, "Lv10 DotL33t", "[Btn117]")]
		[InlineData(292, "Lv15 GigaDotter", "[Btn292]")]
		[InlineData(501, "Lv17 DotDevil", "[Btn292]")]
		[InlineData(502, "Lv17 DotDevil", "[Btn292]")]
		[InlineData(503, "Max -THE.DOT.GOD-", "[Btn292]")]
		public void TheTitleShowsTheRankAndHigherStartOfTheBestScoresBand(int best, string rank, string higherStart)
		{
			Game.highScore = best;
			Start();
			// The higher start button, when there is one, sits between the arrows and [BtnPlay].
			string[] buttons = higherStart == null ? new[] { "◄", "►", "[BtnPlay]", "[BtnTut]" } : new[] { "◄", "►", higherStart, "[BtnPlay]", "[BtnTut]" };
			Assert.Equal(buttons.Select(b => "Button: " + b), Driver.screen.Where(line => line.StartsWith("Button")));
			// A best score gets the rank and higher start of its band. For example, 61 is Lv6 with
			// [Btn60]; 501 and 502 are still Lv17, and only 503 reaches Max.
			Shows("Label: " + rank + "\nBest Score: " + best);
		}

		[Fact]
		public void ASavedGameHidesTheHigherStartAndReplacesPlay()
		{
			Game.highScore = 100;
			Game.savRnds = 2;
			Start();
			// A saved game replaces Play and hides the higher start even at a best score of 100.
			Assert.Equal(new[] { "Button: ◄", "Button: ►", "Button: [BtnSaved]", "Button: [BtnTut]" }, Driver.screen.Where(line => line.StartsWith("Button")));
		}

		[Theory]
		[InlineData(SystemLanguage.Chinese, "http://youtu.be/o1jxMrnOwE4")]
		[InlineData(SystemLanguage.Japanese, "http://youtu.be/TxRt35cMJHo")]
		[InlineData(SystemLanguage.English, "http://youtu.be/QUvrK8V4c50")]
		public void TheTutorialOpensTheVideoOfTheLanguageAndStoresTheFirstPress(SystemLanguage language, string video)
		{
			Start(language);
			Do("click [BtnTut]", 0.1f);
			Assert.Contains("open: " + video, printed);
			// The first tutorial press stores 2; a later press leaves a stored 5 as it is.
			Assert.Equal(2, PlayerPrefs.GetInt("PressedPlayCount"));
			PlayerPrefs.SetInt("PressedPlayCount", 5);
			Do("click [BtnTut]", 0.1f);
			Assert.Equal(5, PlayerPrefs.GetInt("PressedPlayCount"));
		}

		[Fact]
		public void SoundOffPersistsAndMutesTheGame()
		{
			Start();
			Do("click ►");
			Do("click Sound");
			Shows("Button: [BtnSoundOff]");
			Start();
			Do("click ►");
			Shows("Button: [BtnSoundOff]");
			Mark();
			Do("click Scene");
			Do("click [BtnPlay]");
			// With sound off, starting a game prints no sound line.
			Assert.DoesNotContain("sound:", printedSince);
			Do("click [BtnSoundOff]");
			Do("click Scene");
			Assert.Contains("sound: Click", printedSince);
			// Once sound is back on, a click prints its sound, and SoundState reads 0.
			Assert.Equal(0, PlayerPrefs.GetInt("SoundState"));
		}

		[Fact]
		public void TheSceneSwitchesTheBackgroundPersistsAndRestartsTheTitleDots()
		{
			Start();
			Do("click ►");
			Dot[] before = dots;
			// [BtnDark] switches to the light background, destroys the title dots and deals six
			// new ones.
			Do("click [BtnDark]");
			Assert.Equal(new Color(0.95f, 0.94f, 0.9f, 1f), Camera.main.backgroundColor);
			Shows("Button: [BtnSBright]");
			Assert.All(before, dot => Assert.False(dot));
			Assert.Equal(6, dots.Length);
			Start();
			Assert.Equal(new Color(0.95f, 0.94f, 0.9f, 1f), Camera.main.backgroundColor);
			Do("click ►");
			Do("click Scene");
			// Clicking Scene again goes back to the dark background.
			Assert.Equal(new Color(0.1f, 0.1f, 0.12f, 1f), Camera.main.backgroundColor);
		}

		[Fact]
		public void DotBrightnessPersistsAndBrightensTheDotsAndTheTexts()
		{
			Start();
			Do("click ►");
			float red = dots.Max(dot => dot.color.r);
			string review = Driver.richScreen.First(line => line.Contains(GUIExt.ColorString("Review")));
			Do("click 13");
			// Brightness starts at 3, so two clicks on 13 raise it to 5, and the dots turn redder.
			Do("click 13");
			Shows("Button: ●●● Brightness: 5");
			Assert.True(dots.Max(dot => dot.color.r) > red);
			// The Review text drawn at the old brightness is gone, because the new brightness
			// changes how the texts are coloured.
			Assert.DoesNotContain(review, Driver.richScreen);
			Start();
			Do("click ►");
			Shows("Button: ●●● Brightness: 5");
		}

		[Fact]
		public void SelectorsWrapAtBothEndsAndTheirTextStepsBack()
		{
			Start();
			Do("click ►");
			// Either arrow of the sound selector toggles it, and so does a click on its own text.
			Do("click 3");
			Shows("Button: [BtnSoundOff]");
			Do("click 6");
			Shows("Button: [BtnSoundOn]");
			Do("click [BtnSoundOn]");
			Shows("Button: [BtnSoundOff]");
			Do("click Sound");
			Shows("Button: [BtnSoundOn]");
			Do("click 11");
			Do("click 11");
			Do("click 11");
			// Three clicks on 11 step brightness down 3, 2, 1 and wrap to 5. A click on 13 wraps 5
			// up to 1, and a click on the text steps down, from 1 to 5 and from 5 to 4.
			Shows("Button: ●●● Brightness: 5");
			Do("click 13");
			Shows("Button: ●●● Brightness: 1");
			Do("click ●●● Brightness: 1");
			Shows("Button: ●●● Brightness: 5");
			Do("click ●●● Brightness: 5");
			Shows("Button: ●●● Brightness: 4");
		}

		[Fact]
		public void FeedbackOpensTheStorePage()
		{
			Start();
			Do("click ►");
			Do("click Review");
			Do("click [BtnFeedback]");
			// Review and [BtnFeedback] each open the same store page, so it is opened twice.
			Assert.Equal(2, printed.Split("open: market://details?id=com.Dalnolin.DotDotDot").Length - 1);
		}

		[Fact]
		public void ResetAsksYesClearsTheBestScoreNoKeepsItAndLeavingDropsTheQuestion()
		{
			Game.highScore = 40;
			Start();
			Do("click ►");
			Do("click [BtnReset]");
			// The question replaces the reset button until it is answered.
			Assert.DoesNotContain("Button: [BtnReset]", Driver.screen);
			Do("click [BtnNo]");
			Assert.Equal(40, Game.highScore);
			Do("click Score");
			// Leaving the page and coming back drops the question, and [BtnReset] is drawn again.
			Do("click ◄");
			Do("click ►");
			Shows("Button: [BtnReset]");
			Do("click [BtnReset]");
			Do("click [BtnYes]");
			Assert.Equal(0, Game.highScore);
			Shows("Button: [BtnReset]");
		}

		[Fact]
		public void ChineseSwitchesBetweenTraditionalAndSimplifiedAndKeepsTheChoice()
		{
			Start(SystemLanguage.Chinese);
			Do("click ►");
			// Chinese adds the Traditional and Simplified switch and shows Traditional text by
			// default.
			Shows("Button: 給評價", "Button: 繁 ", "Button:  简");
			Do("click 简");
			Shows("Button: 给评价");
			Start(SystemLanguage.Chinese);
			Do("click ►");
			Shows("Button: 给评价");
			Do("click 繁");
			Shows("Button: 給評價");
			Start();
			Do("click ►");
			// The switch is drawn only for Chinese.
			Assert.DoesNotContain("Button: 繁 ", Driver.screen);
		}

		[Fact]
		public void EachCreditsRowOpensItsPage()
		{
			Start();
			Do("click ►");
			Do("click ►");
			foreach (string row in new[] { "Alex Morgan : Game Design", "Sam Taylor : The Coder", "Partner Studio : SP.Thanks", "*High Scores powered by Parse" })
				Do("click " + row, 0.1f);
			Assert.Equal(new[] { "http://alexmorgan.example/", "http://samtaylor.example/", "http://partnerstudio.example/", "https://parse.com/" }, Opened());
		}

		[Fact]
		public void EachSoundCreditAndLicenceOpensItsPage()
		{
			Start();
			for (int i = 0; i < 3; i++)
				Do("click ►");
			for (int i = 2; i <= 8; i++)
				Do("click " + i, 0.1f);
			Assert.Equal(new[] { "http://freesound.org",
				"https://www.freesound.org/people/sound_author_one/sounds/205999/", "http://creativecommons.org/licenses/by/3.0/legalcode",
				"https://www.freesound.org/people/sound_author_two/sounds/216090/", "http://creativecommons.org/licenses/by/3.0/legalcode",
				"https://www.freesound.org/people/sound_author_three/sounds/191749/", "http://creativecommons.org/publicdomain/zero/1.0/legalcode" }, Opened());
		}

		string[] Opened()
		{
			// Each printed line that starts with "open: ", with its six-character prefix removed
			// and the rest trimmed.
			return printed.Split('\n').Where(line => line.StartsWith("open: ")).Select(line => line.Substring(6).Trim()).ToArray();
		}

		[Fact]
		public void ColorStringCachesEachTextAndOpacityUntilCleared()
		{
			string plain = GUIExt.ColorString("Ab");
			Assert.StartsWith("<color=#", plain);
			// The opacity is the last two hex digits of the colour tag, so 1 gives ff and 0.5
			// gives 80 (0.5 × 255 ≈ 128).
			Assert.EndsWith("ff>b</color>", plain);
			Assert.EndsWith("80>b</color>", GUIExt.ColorString("Ab", 0.5f));
			Settings.dotBrightnessState = 4;
			// A changed brightness still returns the cached string until ClearColorStringCache is
			// called.
			Assert.Equal(plain, GUIExt.ColorString("Ab"));
			GUIExt.ClearColorStringCache();
			Assert.NotEqual(plain, GUIExt.ColorString("Ab"));
		}

		[Fact]
		public void ThePageIndexIsClampedAndSwitchesOnlyOnAChange()
		{
			Start();
			MenuManager manager = game.GetComponent<MenuManager>();
			Mark();
			manager.currentMenuIndex = -3;
			// -3 is clamped to 0, so the second set to 0 is no change and prints no second banner
			// line.
			manager.currentMenuIndex = 0;
			Assert.Equal(0, manager.currentMenuIndex);
			Assert.Equal("banner: hidden", printedSince.Split('\n').Single(line => line.StartsWith("banner")).Trim());
			// 9 is clamped to 4, the last page, and leaving the board shows the banner again.
			manager.currentMenuIndex = 9;
			Assert.Equal(4, manager.currentMenuIndex);
			Assert.Contains("banner: shown", printedSince);
		}
	}
}
