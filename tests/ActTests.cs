// Jobs 18 to 27: the act ("Ballet") and small behaviours.
using System.Linq;
using UnityEngine;
using Xunit;

public class ActTests : GameTest
{
	/// <summary>
	/// Read from the BalletScoreManager singleton, so it only has a value once an act has loaded.
	/// </summary>
	static float Score { get { return BalletScoreManager.instance.currentActScore; } }

	static int Count(string line)
	{
		// Counts exact matches, unlike Printed, which matches substrings; the sound tests need
		// repeats counted.
		return Engine.Lines.Count(l => l == line);
	}

	/// <summary>n moves, the six free ones first: 1 each, 0.5 more the first time, 0.1 more in sequence.</summary>
	void DanceMoves(int n)
	{
		// After the sixth move the index stays at 5, so DanceMoves(9) taps the six free moves and
		// then Extend03 three more times.
		for (int i = 0; i < n; i++)
			Dance(FreeMoves[System.Math.Min(i, 5)]);
	}

	void PlayStage(int stage)
	{
		// Map, invitation, program select and the 30-second act; the last 3 seconds cover the
		// dancer's walk-in.
		Run("tap Map/" + stage, "wait 1", "tap Proceed", "wait 1", "tap 30 Sec", "wait 3");
	}

	[Fact]
	public void TheDancerWalksInThenTheActAndClockStart()
	{
		// First part: the practice stage with the tutorial already played, checked during the
		// walk-in and again once the act is playing.
		Boot("Tutorial On", 0, "Tutorial Played", 1);
		OpenMap();
		Run("tap Map/0", "wait 1");
		Assert.NotNull(Shown("Lily"));
		Assert.Equal("Walk", PlayerAnimationScript.instance.currentAnimation);
		Assert.Equal(Game.GameState.Start, Game.gameState);
		Assert.Equal(1.12f, Shown("Practice(Clone)").transform.localScale.x);
		Run("show");
		Assert.True(Printed("  Theme Music 30: playing"));
		Assert.True(Printed("  Theme Music 60: muted"));
		Run("wait 2.5");
		Assert.Equal("Idle", PlayerAnimationScript.instance.currentAnimation);
		Assert.Equal(Game.GameState.Playing, Game.gameState);
		Assert.Equal("00:29", Text("HUD/Time"));

		// Second part: an Endless act on stage 1 with music switched off, where the clock does not
		// run and both theme tracks stay muted.
		Boot("Tutorial On", 0, "Tutorial Played", 1, "Endless Purchased", 1, "Music Status", 0, "Stages Unlocked", 1);
		OpenMap();
		// Set before the stage loads; at this width the asserted background scale is 1, against
		// 1.12 for the practice background at the default width.
		Screen.width = 960;
		Run("tap Map/1", "wait 1", "tap Proceed", "wait 1", "tap Endless", "wait 5");
		Assert.Equal(Game.GameState.Playing, Game.gameState);
		Assert.False(BalletTimeManager.instance.isUpdating);
		Assert.Equal(1f, Shown("USA(Clone)").transform.localScale.x);
		Run("show");
		Assert.True(Printed("  Theme Music 30: muted"));
		Assert.True(Printed("  Theme Music 60: muted"));
	}

	[Fact]
	public void MovesScoreFillTheBarAndEarnStars()
	{
		StartPractice();
		ForgetPrinted();
		Dance("Spin01");
		Assert.Equal("Spin01", PlayerAnimationScript.instance.currentAnimation);
		// A first Spin01 gives 1 + 0.5; the second gives 1 + 0.1 in sequence, so 1.5 + 1.1 = 2.6,
		// which the bar shows as 2.6 / 25.
		Assert.Equal(1.5f, Score, 3);
		Dance("Spin01");
		Assert.Equal(2.6f, Score, 3);
		Assert.Equal(2.6f / 25, Shown("Score Bar").GetComponent<UIProgressBar>().value, 3);
		Dance("Spin02", "Spin03", "Extend01", "Extend02", "Extend03");
		Assert.Equal(1, BalletScoreManager.instance.starsEarned);
		Assert.NotNull(Shown("HUD/Star 1"));
		Assert.Null(Shown("HUD/Star 2"));
		Assert.Equal(1, Count("[sound] starEnterSound"));
		DanceMoves(9);
		Assert.Equal(3, BalletScoreManager.instance.starsEarned);
		Assert.NotNull(Shown("HUD/Star 3"));
		Assert.Equal(3, Count("[sound] starEnterSound"));
		// Each star also plays the level clear sound, so both counts reach 3.
		Assert.Equal(3, Count("[sound] levelClearSound"));
		// Jump01 is not a free move, so tapping it opens the moves offer and pauses the act.
		Run("tap Jump01");
		Assert.NotNull(Shown("Unlock Moves"));
		Assert.Equal(Game.GameState.Pause, Game.gameState);
	}

	[Fact]
	public void IdleSecondsCostScoreButNeverTheLastStar()
	{
		StartPractice();
		Dance("Spin01");
		Run("wait 2");
		// Two idle seconds at 0.2 each take the 1.5 from Spin01 down to 1.1.
		Assert.Equal(1.1f, Score, 3);
		DanceMoves(7);
		Assert.Equal(1, BalletScoreManager.instance.starsEarned);
		Run("wait 8");
		// Eight idle seconds stop the fall at 10 and leave the one star in place.
		Assert.Equal(10f, Score, 3);
		Assert.Equal(1, BalletScoreManager.instance.starsEarned);
	}

	[Fact]
	public void TheClockWarnsThenAFailedActOffersMoreTime()
	{
		StartPractice();
		// About 33 seconds in all run the 30-second clock out with only three moves danced, so the
		// act fails.
		Run("wait 20");
		Dance("Spin01", "Spin02", "Spin03");
		Run("wait 8");
		Assert.Equal(2, Count("[sound] warningBellSound"));
		Assert.Equal(9, Count("[sound] clockTickSound"));
		Assert.True(Printed("[sound] levelFailSound"));
		Assert.Equal(Game.GameState.Finish, Game.gameState);
		// Watching the video removes the offer and gives 15 more seconds on the clock.
		Run("tap Watch", "wait 1.2");
		Assert.True(Printed("[ad] rewarded video"));
		Assert.Null(Shown("Watch Video"));
		Assert.Equal(15, BalletTimeManager.instance.timeLeft);
		float atTimeOver = Score;
		Run("wait 2");
		Assert.Equal(Game.GameState.Playing, Game.gameState);
		Assert.Equal(14, BalletTimeManager.instance.timeLeft);
		// Idle seconds cost 0.2 in the extra time too.
		Run("wait 3");
		// 0.8 is four seconds at 0.2, matching the clock going from 15 down to 11.
		Assert.Equal(atTimeOver - 0.8f, Score, 3);
		// A pass in the extra time ends in the results, with no second offer.
		DanceMoves(7);
		Run("wait 8");
		Assert.Equal(0, BalletTimeManager.instance.timeLeft);
		Assert.Null(Shown("Watch Video"));
		Assert.NotNull(Shown("Results"));
	}

	[Fact]
	public void ResultsShowStarsAndRestartContinueBackWork()
	{
		StartPractice();
		// Twelve moves pass the act; the 17.5 seconds run the clock out so the results open.
		DanceMoves(12);
		Run("wait 17.5");
		Assert.Null(Shown("Watch Video"));
		Assert.Contains(Text("Results/Message"), GameVariables.actPassMessages);
		Run("wait 1");
		Assert.NotNull(Shown("Result Star 1"));
		Assert.Null(Shown("Result Star 2"));
		// Result stars appear one at a time, 0.6 seconds apart; this score earns two.
		Run("wait 0.6");
		Assert.NotNull(Shown("Result Star 2"));
		Assert.Null(Shown("Result Star 3"));
		Run("tap Continue");
		// Continue asks for a level missing from the build, so only the engine's error line is
		// left to check.
		Assert.True(Printed("Level 'Scoring' couldn't be loaded because it is not in the build settings."));
		// Restart clears the score, and then 38.5 idle seconds end the act below one star.
		Run("tap Restart", "wait 0.1");
		Assert.True(Printed("[analytics] Practice_Replay"));
		Assert.Null(Shown("Results"));
		Assert.Equal(0f, Score);
		Run("wait 38.5");
		Assert.Contains(Text("Results/Message"), GameVariables.actFailMessages);
		Assert.True(Printed("[sound] lessThanOneStarSound"));
		Run("tap Results/Back");
		Assert.Null(Shown("Results"));
	}

	[Fact]
	public void HomeSavesProgressThenGoesToTheMap()
	{
		// Stage 2 is the newest unlocked stage here, so a 34-move pass saves 3 stars, unlocks one
		// stage more and marks Brazil completed.
		Boot("Tutorial On", 0, "Tutorial Played", 1, "Stages Unlocked", 2, "Stars Awarded 1", 3);
		OpenMap();
		PlayStage(2);
		DanceMoves(34);
		Run("wait 24", "tap Results/Home", "wait 0.1");
		Assert.True(Printed("[ad] location interstitial"));
		Assert.NotNull(Shown("Map"));
		Assert.Equal(3, PlayerPrefs.GetInt("Stars Awarded 2"));
		Assert.Equal(3, PlayerPrefs.GetInt("Stages Unlocked"));
		Assert.Equal(1, PlayerPrefs.GetInt("Brazil Completed"));

		// With ads removed, a pass on the older stage 1 leaves the unlock count at 3, sets the
		// bonus-stage start flag and ends on the moves offer instead of an interstitial.
		Unibiller.CompletePurchaseForTest(GlobalObject.removeAdsInAppIdentifier);
		ForgetPrinted();
		PlayStage(1);
		DanceMoves(10);
		Run("wait 45", "tap Results/Home", "wait 1.5");
		Assert.NotNull(Shown("Unlock Moves"));
		Assert.Equal(3, PlayerPrefs.GetInt("Stages Unlocked"));
		Assert.Equal(3, PlayerPrefs.GetInt("Stars Awarded 1"));
		Assert.Equal(1, PlayerPrefs.GetInt("USA Completed"));
		Assert.Equal(1, PlayerPrefs.GetInt("Start Bonus Stage"));
		Run("tap Unlock Moves/Close", "wait 0.1");
		Assert.NotNull(Shown("Map"));
		Assert.False(Printed("[ad] location interstitial"));
	}

	[Fact]
	public void PauseStopsTimeAndItsButtonsWork()
	{
		StartPractice();
		// With timeScale at 0 the two waited seconds do not count down the clock.
		Run("tap Pause", "wait 2");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(30, BalletTimeManager.instance.timeLeft);
		Run("tap Pause Popup(Clone)/Back", "wait 1.1");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(29, BalletTimeManager.instance.timeLeft);
		// Restart from the pause popup returns to the walk-in state with a full 30 seconds.
		Run("tap Pause", "wait 0.5", "tap Pause Popup(Clone)/Restart", "wait 0.1");
		Assert.Equal(Game.GameState.Start, Game.gameState);
		Assert.Equal(30, BalletTimeManager.instance.timeLeft);
		Run("wait 2.5", "tap Pause", "wait 0.5", "tap Pause Popup(Clone)/Main Menu", "wait 0.1");
		Assert.NotNull(Shown("Map"));
		Assert.Equal(1f, Time.timeScale);
		Run("tap Map/0", "wait 2.5", "tap HUD/Home", "wait 1");
		Assert.NotNull(Shown("Main Menu Panel"));
		OpenMap();
		Run("tap Map/0", "wait 2.5", "tap Shop", "wait 1");
		Assert.NotNull(Shown("UI Root/Store"));
		Run("tap Store/Back");
		Assert.Null(Shown("UI Root/Store"));
		Assert.NotNull(Shown("Main Menu Panel"));
	}

	[Fact]
	public void TheMovesOfferSellsAndCloses()
	{
		StartPractice();
		Run("tap Jump01", "wait 1");
		Assert.Equal("Get it!", Text("Moves Price"));
		Run("tap Unlock");
		Assert.True(Printed("[store] purchase " + GlobalObject.unlockAllMovesInAppIdentifier));
		Run("tap Unlock Moves/Close");
		Assert.Null(Shown("Unlock Moves"));
		Assert.Equal(Game.GameState.Playing, Game.gameState);
	}

	[Fact]
	public void TheTutorialAdvancesWithMovesThenStartsTheClock()
	{
		Boot();
		OpenMap();
		Run("tap Map/0", "wait 2.5");
		// The clock stays stopped until the tutorial has seen four moves; then the tutorial hides
		// and the clock starts.
		Assert.Equal("Tap a move button to dance!", Text("Tutorial Text"));
		Dance("Spin01");
		Run("wait 3");
		Assert.Equal(1.5f, Score);
		Assert.Equal("Well done! Now try another move.", Text("Tutorial Text"));
		Assert.False(BalletTimeManager.instance.isUpdating);
		Dance("Spin02", "Spin03", "Extend01");
		Assert.Null(Shown("Tutorial Text"));
		Assert.True(BalletTimeManager.instance.isUpdating);
		Assert.Equal(0, PlayerPrefs.GetInt("Tutorial On"));
		// The Tutorial button toggles the mode and shows an alert only when turning it off.
		Run("tap Tutorial", "wait 1");
		Assert.True(Game.isTutorialOn);
		Assert.NotNull(Shown("Tutorial Text"));
		Assert.False(Printed("[alert]"));
		Run("tap Tutorial", "wait 1");
		Assert.False(Game.isTutorialOn);
		Assert.Null(Shown("Tutorial Text"));
		Assert.True(Printed("[alert] Tutorial Mode Off"));
	}

	[Fact]
	public void BackOpensAndClosesPauseAndSkipsTheVideoOffer()
	{
		StartPractice();
		// The back key toggles the pause screen and with it timeScale.
		Run("back", "wait 0.5");
		Assert.NotNull(Shown("Pause Screen"));
		Assert.Equal(0f, Time.timeScale);
		Run("back");
		Assert.Null(Shown("Pause Screen"));
		Assert.Equal(1f, Time.timeScale);
		// The HUD's pause popup leaves the back key on the pause that is showing.
		Run("tap Pause", "tap Pause Popup(Clone)/Back", "back", "wait 0.5");
		Assert.Equal(Vector3.one, Shown("Pause Screen").transform.localScale);
		Run("back");
		Assert.Null(Shown("Pause Screen"));
		Assert.Equal(1f, Time.timeScale);
		// After time runs out, back skips the video offer and opens the results.
		Run("wait 31", "back", "wait 1.1");
		Assert.Null(Shown("Watch Video"));
		Assert.NotNull(Shown("Results"));
	}

	[Fact]
	public void BackClosesTheMovesOfferThenPausesAgain()
	{
		StartPractice();
		// Back first closes the moves offer without pausing; only the next back opens the pause
		// screen.
		Run("tap Jump01", "wait 1", "back");
		Assert.Null(Shown("Unlock Moves"));
		Assert.Null(Shown("Pause Screen"));
		Assert.Equal(Game.GameState.Playing, Game.gameState);
		Run("back");
		Assert.NotNull(Shown("Pause Screen"));
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void MenuBehaviours()
	{
		Boot();
		Assert.Null(Shown("Editor Placeholder"));
		// The menu panel is scaled to the screen's aspect ratio divided by 1.5.
		Assert.Equal(1280f / 720 / 1.5f, Shown("Main Menu Panel").transform.localScale.x, 3);
		Assert.Equal(30f, float.Parse(Engine.GuiLabels.Single()), 2);
		Run("wait 1");
		Assert.True(Shown("Menu Dancer").GetComponent<Animation>().IsPlaying("Spin02"));
		GameObject play = Shown("Play");
		// Sent directly because a tap would press and release in one step; the button shrinks to
		// 0.8 while held and returns to 1 when released.
		play.SendMessage("OnMouseDown");
		Run("wait 0.6");
		Assert.Equal(0.8f, play.transform.localScale.x, 3);
		play.SendMessage("OnMouseUp");
		Run("wait 0.6");
		Assert.Equal(1f, play.transform.localScale.x, 3);
		Run("tap Play", "wait 0.5", "tap Dancer Select/Back");
		// Right after Back the title is part way through growing, and it is full size 0.5 seconds
		// later.
		Assert.InRange(Shown("Title").transform.localScale.x, 0.01f, 0.5f);
		Run("wait 0.5");
		Assert.Equal(1f, Shown("Title").transform.localScale.x);
	}

	[Fact]
	public void ActBehaviours()
	{
		StartPractice();
		Assert.InRange(Shown("Fill").GetComponent<UISprite>().fillAmount, 0.9f, 1.1f);
		Assert.NotNull(Shown("Sounds"));
		Run("wait 31", "back", "wait 1.1");
		Assert.InRange(Shown("Star Bar").GetComponent<UIProgressBar>().value, 0f, 0.5f);
		Run("wait 2");
		// The star bar on the results fills to 1 within 2 seconds.
		Assert.Equal(1f, Shown("Star Bar").GetComponent<UIProgressBar>().value);
	}
}
