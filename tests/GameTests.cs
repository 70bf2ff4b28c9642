/*
 * Plays the game through the Scene helpers: Start brings up the title, Do performs a click, drag,
 * tap or wait (the optional number is the time to run after it), and the checks read Driver.screen
 * for what the GUI drew, printed for console output, dots for the live Dot components and the
 * static Game counters. Game's statics and PlayerPrefs outlive a Start call, which the saved-game
 * test relies on.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class GameTests : Scene
	{
		[Fact]
		public void StartShowsTheTitleDealsSixDotsAndRequestsTheBanner()
		{
			Start();
			// The title page draws both arrows, since it is neither the first nor the last page.
			Assert.Equal(new[] { "Button: ◄", "Button: ►", "DrawTexture: [TitleGraphic]", "Button: [BtnPlay]", "Button: [BtnTut]", "Label: \nBest Score: 0" }, Driver.screen);
			Assert.Contains("banner: load requested", printed);
			// The banner load fails at once with this message, and the test expects it in the
			// output.
			Assert.Contains("HandleFailedToReceiveAd event received with message: no ad network here", printed);
			Assert.Equal(6, dots.Length);
			Assert.All(dots, dot => Assert.Equal(1f, dot.color.a));
			Assert.Equal(60, Application.targetFrameRate);
		}

		[Fact]
		public void ArrowsAndDragsTurnThePagesStopAtBothEndsAndADragPressesNoButton()
		{
			Start();
			MenuManager manager = game.GetComponent<MenuManager>();
			Do("click ►");
			// The title is page 1 of the five pages 0 to 4, so one ► click lands on 2, a page with
			// an empty texture.
			Assert.Equal(2, manager.currentMenuIndex);
			Shows("DrawTexture: []");
			// A drag of 300 to the left turns one page forward, so two drags take page 2 to 4, the
			// last page, where ► is no longer drawn.
			Do("drag -300");
			Do("drag -300");
			Assert.Equal(4, manager.currentMenuIndex);
			Assert.DoesNotContain("Button: ►", Driver.screen);
			// At page 4 another forward drag changes nothing, and a 150 drag back is too short to
			// turn a page.
			Do("drag -300");
			Assert.Equal(4, manager.currentMenuIndex);
			Do("drag 150");
			Assert.Equal(4, manager.currentMenuIndex);
			Do("click ◄");
			Do("click ◄");
			Do("drag 300");
			Do("drag 300");
			Assert.Equal(0, manager.currentMenuIndex);
			Assert.DoesNotContain("Button: ◄", Driver.screen);
			Do("click ►");
			Assert.Equal(1, manager.currentMenuIndex);
			Assert.DoesNotContain("DrawTexture: []", Driver.screen);
			// A drag that begins on the play button turns the page without starting a game.
			Do("drag -300 [BtnPlay]");
			Assert.Equal(2, manager.currentMenuIndex);
			Assert.Equal(GUIState.Title, game.guiState);
		}

		[Fact]
		public void TapsScoreARoundClearedDealsAgainAndAMissEndsTheGame()
		{
			Start();
			Do("click [BtnPlay]");
			Assert.Equal(GUIState.Play, game.guiState);
			Assert.Equal(new[] { "Label: Score 0" }, Driver.screen);
			Assert.Equal(6, dots.Length);
			// Each tap, 0.1 s apart, clears one dot; the sixth clears the round, so six new dots
			// are dealt.
			for (int i = 0; i < 6; i++)
				Do("tap", 0.1f);
			Assert.Equal(new[] { "Label: Score 6" }, Driver.screen);
			Assert.Equal(6, Game.totDots);
			Assert.Equal(1, Game.totRounds);
			Assert.Equal(6, dots.Length);
			// This tap at point 1 1 hits no dot, which ends the game, keeps 6 as the best score
			// and drops the saved rounds.
			Do("tap 1 1");
			Assert.Equal(GUIState.Title, game.guiState);
			Assert.Equal(6, Game.highScore);
			Assert.Equal(0, Game.savRnds);
			Shows("Label: Lv0 N00b\nBest Score: 6");
			Assert.Contains("sound: Miss", printed);
		}

		[Fact]
		public void AfterTwoClearedRoundsANewStartResumesAtTheSavedScore()
		{
			Start();
			Do("click [BtnPlay]");
			for (int i = 0; i < 12; i++)
				Do("tap", 0.1f);
			// Two cleared rounds leave a saved game, so the new title offers [BtnSaved] in place
			// of [BtnPlay].
			Start();
			Shows("Button: [BtnSaved]");
			Assert.DoesNotContain("Button: [BtnPlay]", Driver.screen);
			Do("click [BtnSaved]");
			Assert.Equal(new[] { "Label: Score 12" }, Driver.screen);
			Do("tap", 0.1f);
			Assert.Equal(2, Game.savRnds);
		}

		[Fact]
		public void EachHigherStartButtonStartsAtItsScore()
		{
			foreach (int score in new[] { 24, 60, 117, 292 }) {
				// Each higher start button appears only once the best score reaches its value.
				Game.highScore = score;
				Start();
				Do("click [Btn" + score + "]");
				Assert.Equal(new[] { "Label: Score " + score }, Driver.screen);
				Assert.Equal(0, Game.savRnds);
			}
		}

		[Fact]
		public void DotsFadeInFadeOutAndAreDestroyedOnceFadedOut()
		{
			// Half a second after Start, the dots are only part way through their fade-in.
			Start(seconds: 0.5f);
			Dot dot = dots[0];
			Assert.InRange(dot.color.a, 0.3f, 0.7f);
			Program.Run(1f);
			Assert.Equal(1f, dot.color.a);
			game.RestartTitleScreenFade();
			// RestartTitleScreenFade starts a fade-out, and two single steps leave the dots part
			// way faded.
			Program.Step();
			Program.Step();
			Assert.InRange(dot.color.a, 0.01f, 0.99f);
			Program.Run(0.1f);
			// Object's implicit bool turns false once Driver has applied the Destroy at the end of
			// a frame, and the title then deals six new dots.
			Assert.False(dot);
			Assert.DoesNotContain(dot, UnityEngine.Object.FindObjectsOfType<Dot>());
			Assert.Equal(6, dots.Length);
		}
	}
}
