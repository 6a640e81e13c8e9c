// Jobs 8 to 17: menus.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	static string Sprite(string path)
	{
		// The UISprite's sprite name at the path, used to check which art a button or marker
		// shows.
		return Shown(path).GetComponent<UISprite>().spriteName;
	}

	static string Date(double seconds)
	{
		// Saved as DateTime.ToBinary text in the invariant culture, the form the "Bonus Stage
		// Date" pref is read in; Date(8) lies eight seconds ahead and Date(-1) one second back.
		return DateTime.Now.AddSeconds(seconds).ToBinary().ToString(CultureInfo.InvariantCulture);
	}

	/// <summary>Program select of stage 1.</summary>
	void OpenProgramSelect()
	{
		Boot("Tutorial On", 0, "Stages Unlocked", 1);
		OpenMap();
		Run("tap Map/1", "wait 0.5", "tap Proceed", "wait 0.5");
	}

	/// <summary>Wins a star in a timed act on the newest stage, then goes Home to the map.</summary>
	void ClearStage(int stage)
	{
		// Stage must be the newest unlocked stage; stage 0 skips program select. Twenty-four moves
		// cycle the six free ones four times, and the 45-second wait lets the results open before
		// Home.
		Boot("Tutorial On", 0, "Tutorial Played", 1, "Moves Purchased", 1, "Stages Unlocked", stage);
		OpenMap();
		Run("tap Map/" + stage, "wait 0.5");
		if (stage > 0)
			Run("tap Proceed", "wait 0.5", "tap 30 Sec", "wait 0.5");
		Run("wait 2.5");
		Dance(Enumerable.Range(0, 24).Select(i => FreeMoves[i % 6]).ToArray());
		Run("wait 45", "tap Results/Home", "wait 1.5");
	}

	[Fact]
	public void MainMenuButtonsOpenTheirScreensAndKeepTheAudioSettings()
	{
		Boot();
		// The mini panel starts closed: its buttons can't be touched.
		Run("tap Music", "show");
		Assert.Equal(1, AudioSettingsNGUI.musicStatus);
		Assert.True(Printed("  Main Menu Panel/Menu Music: playing"));
		Run("tap Settings", "wait 0.5");
		// The mini panel grows to width 400 when opened and is back to 0 when closed.
		Assert.Equal(400, Shown("Settings Mini Panel").GetComponent<UIWidget>().width);
		Run("tap Music", "show");
		Assert.True(Printed("  Main Menu Panel/Menu Music: muted"));
		Run("tap Sound");
		Assert.Equal(0f, Shown("Sounds/buttonTapSound").GetComponent<AudioSource>().volume);
		Run("tap Rate", "tap For Parents", "tap More Games");
		// Rate opens the store URL, For Parents the privacy page and More Games the moreApps ad
		// location.
		Assert.True(Printed("[open url] " + GameVariables.storeURL));
		Assert.True(Printed("[open url] http://www.tabtale.example/privacy_policy.html"));
		Assert.True(Printed("[ad] location moreApps"));
		Run("tap Settings", "wait 0.5");
		Assert.Equal(0, Shown("Settings Mini Panel").GetComponent<UIWidget>().width);
		// Play while the mini panel is open also closes it.
		Run("tap Settings", "wait 0.5", "tap Play");
		Assert.Equal(0, MainMenuScreenScript.instance.settingMiniPanelTween.GetComponent<UIWidget>().width);
		Assert.NotNull(Shown("Dancer Select"));

		// A new process (statics back to their first values) on the prefs saved so far.
		RestoreStatics();
		Host.Start(Engine.PrefsFile);
		// After the restart the audio settings come only from the saved prefs: music muted, sound
		// at volume 0 and both switches showing their Off sprites.
		Assert.True(Shown("Menu Music").GetComponent<AudioSource>().mute);
		Assert.Equal(0f, Shown("Sounds/buttonTapSound").GetComponent<AudioSource>().volume);
		Assert.Equal("Music_Off", Sprite("Settings Mini Panel/Music"));
		Assert.Equal("Sound_Off", Sprite("Settings Mini Panel/Sound"));
		Run("tap Store");
		Assert.NotNull(Shown("UI Root/Store"));
		// Once everything is bought, the main menu no longer shows its store button.
		Unibiller.CompletePurchaseForTest(GlobalObject.unlockEverythingInAppIdentifier);
		Assert.Null(Shown("Main Menu Panel/Store"));
	}

	[Fact]
	public void TestToolsAreHiddenInTheStoreBuildAndResetOrUnlockInTestMode()
	{
		Boot("Stages Unlocked", 3, "Stars Awarded 1", 2);
		// While the game is flagged ready for the app store, Reset changes nothing.
		Run("tap Reset");
		Assert.Equal(3, Game.noOfStagesUnlocked);

		Game.isReadyForAppStore = false;
		Boot("Stages Unlocked", 3, "Stars Awarded 1", 2);
		Run("tap Reset", "wait 0.5");
		Assert.Equal(0, Game.noOfStagesUnlocked);
		Assert.Equal(0, PlayerPrefs.GetInt("Stars Awarded 1"));
		// Unlock All sets all five purchase flags and unlocks each dancer.
		Run("tap Unlock All");
		Assert.Equal(new[] { 1, 1, 1, 1, 1 }, new[] { Game.isPlayerPurchased, Game.isMovesPurchased, Game.isEndlessPurchased, Game.isEverythingUnlocked, Game.adsIAPDone });
		Assert.Equal(1, PlayerPrefs.GetInt("Player Unlocked 3"));
		// Test Mode turns the store-ready flag back on and shrinks the tools to nothing.
		Run("tap Test Mode", "wait 0.5");
		Assert.True(Game.isReadyForAppStore);
		Assert.Equal(Vector3.zero, Shown("Test Tools").transform.localScale);
	}

	[Fact]
	public void SettingsPanelSwitchesAudioShowsCreditsAndCloses()
	{
		Boot();
		// Options opens the full settings panel; its Music and Sound switches turn both settings
		// to 0.
		Run("tap Settings", "wait 0.5", "tap Options", "tap Settings Panel/Music", "tap Settings Panel/Sound", "tap Credits");
		Assert.Equal(0, AudioSettingsNGUI.musicStatus);
		Assert.Equal(0, Game.soundStatus);
		Assert.True(Printed("Credit Button pressed"));
		// Back shrinks the panel, then hides it; it opens again at full size.
		Run("tap Settings Panel/Back", "wait 0.1");
		Assert.InRange(Shown("Settings Panel").transform.localScale.x, 0.01f, 0.99f);
		Run("wait 0.5");
		Assert.Null(Shown("Settings Panel"));
		Run("tap Options");
		Assert.Equal(Vector3.one, Shown("Settings Panel").transform.localScale);
	}

	[Fact]
	public void DancerSelectShowsLocksAndChoosesOrSendsToTheStore()
	{
		Boot();
		Run("tap Play", "wait 0.5");
		// Dancer 2 is locked and sends the player to the store; dancer 1 is free and opens the
		// map.
		Assert.Equal("Mia", Sprite("2/Name"));
		Assert.NotNull(Shown("2/Lock"));
		Assert.Null(Shown("1/Lock"));
		Run("tap 2");
		Assert.NotNull(Shown("UI Root/Store"));
		Run("tap Store/Back", "tap Unlock Dancers");
		Assert.True(Printed("[store] purchase " + GlobalObject.unLockAllPlayerInAppIdentifier));
		Run("tap Dancer Select/Back");
		Assert.NotNull(Shown("Main Menu Panel"));
		Assert.Null(Shown("Dancer Select"));
		Run("tap Play", "wait 0.5", "tap 1", "wait 1");
		Assert.NotNull(Shown("Map"));
		Assert.Equal(1, Game.currentPlayerIndex);
	}

	[Fact]
	public void MapShowsProgressAndOpensStages()
	{
		Boot("Tutorial On", 0, "Stages Unlocked", 2, "Stars Awarded 0", 1, "Stars Awarded 1", 2);
		OpenMap();
		// With two stages unlocked, stage 3 is locked and inactive, stage 2 as the newest is
		// animated with a TweenPosition, and stage 1 is not.
		Assert.True(Shown("Map/3").GetComponent<StageButtonItem>().isLevelLocked);
		Assert.Equal("Indicator_Inactive", Sprite("Map/3"));
		Assert.False(Shown("Map/2").GetComponent<StageButtonItem>().isLevelLocked);
		Assert.NotNull(Shown("Map/2").GetComponent<TweenPosition>());
		Assert.Null(Shown("Map/1").GetComponent<TweenPosition>());
		// Stage 1 has 2 stars saved, so its second star is gold and its third grey.
		Assert.Equal("BalletMapStarGold", Sprite("Stars 1/Star 2"));
		Assert.Equal("BalletMapStarGrey", Sprite("Stars 1/Star 3"));
		Assert.Equal("PathMarker_Active", Sprite("Trail 2/Marker 1"));
		Assert.Equal("PathMarker", Sprite("Trail 3/Marker 1"));
		// A locked stage opens the invitation on its locked panel; the picture names the stage's
		// place.
		Run("tap Map/3");
		Assert.NotNull(Shown("Locked Panel"));
		Assert.Null(Shown("Unlocked Panel"));
		Assert.Equal("South Africa", Shown("Invitation Picture").GetComponent<UITexture>().mainTexture.name);
		Run("wait 0.5", "tap Invitation/Back", "tap Map/2");
		Assert.NotNull(Shown("Unlocked Panel"));
		Assert.Equal("Brazil", Shown("Invitation Picture").GetComponent<UITexture>().mainTexture.name);
		Run("wait 0.5", "tap Invitation/Back", "tap Map/Store");
		Assert.NotNull(Shown("UI Root/Store"));
		Run("wait 0.5", "tap Store/Back", "tap Map/Back");
		Assert.Null(Shown("Map"));
		Assert.NotNull(Shown("Main Menu Panel"));
		OpenMap();
		// Stage 0 has no program select and loads the act at once with 30 seconds.
		Run("tap Map/0");
		Assert.Equal("Ballet", Application.loadedLevelName);
		Assert.Equal(30, GameVariables.gamePlayDuration);
	}

	[Fact]
	public void InvitationProceedsBuysOrCloses()
	{
		OpenProgramSelect();
		Assert.NotNull(Shown("Program Select"));
		Assert.Null(Shown("Invitation"));
		// With only stage 1 unlocked, stage 2's invitation offers the unlock-everything purchase.
		Run("tap Program Select/Back", "tap Map/2", "wait 0.5", "tap Unlock Everything");
		Assert.True(Printed("[store] purchase " + GlobalObject.unlockEverythingInAppIdentifier));
		Run("tap Invitation/Back");
		Assert.Null(Shown("Invitation"));
	}

	[Fact]
	public void ProgramSelectStartsTimedActsAndEndlessOnlyWhenBought()
	{
		OpenProgramSelect();
		// Endless is not bought, so the tap only starts the purchase and the menu scene stays
		// loaded.
		Run("tap Endless", "wait 1");
		Assert.True(Printed("[store] purchase " + GlobalObject.unlockEndlessModeIdentifier));
		Assert.Equal("Main Menu", Application.loadedLevelName);
		Run("tap Program Select/Back");
		Assert.Null(Shown("Program Select"));
		Run("tap Map/1", "wait 0.5", "tap Proceed", "wait 0.5", "tap 60 Sec", "wait 1");
		Assert.Equal("Ballet", Application.loadedLevelName);
		Assert.Equal(60, GameVariables.gamePlayDuration);
		Run("tap Pause", "wait 0.5", "tap Main Menu", "wait 1", "tap Map/1", "wait 0.5", "tap Proceed", "wait 0.5", "tap 30 Sec", "wait 1");
		Assert.Equal("Ballet", Application.loadedLevelName);
		Assert.Equal(30, GameVariables.gamePlayDuration);
	}

	[Fact]
	public void ClearingTheNewestStageShowsTheEnvelopeAndTheLastOneTheCongratulation()
	{
		// Clearing the newest stage brings the envelope, which opens the next stage's invitation;
		// clearing stage 7 ends the game with the congratulation panel.
		ClearStage(0);
		Assert.NotNull(Shown("Envelope Screen"));
		Run("tap Envelope", "wait 1");
		Assert.NotNull(Shown("Unlocked Panel"));
		Assert.Equal("USA", Shown("Invitation Picture").GetComponent<UITexture>().mainTexture.name);

		ClearStage(7);
		Assert.NotNull(Shown("Panel - Game End(Clone)"));
	}

	[Fact]
	public void BonusStageOpensAfterStageOneThenWaitsAndIsUsedUp()
	{
		// Clearing stage 1 starts the bonus stage, whose popup and map button appear within 3
		// seconds and stay after a pause and resume.
		ClearStage(1);
		Assert.Equal(1, PlayerPrefs.GetInt("Start Bonus Stage"));
		Run("wait 3");
		Assert.NotNull(Shown("Map/8"));
		Assert.NotNull(Shown("Bonus Stage Popup"));
		Assert.Equal(1, Game.bonusStageUnlocked);
		// Coming back from the background keeps it open.
		Run("tap Bonus Stage Popup/Close", "pause", "resume", "wait 1.5");
		Assert.NotNull(Shown("Map/8"));
		Assert.Null(Shown("Bonus Timer"));

		// With the saved date eight seconds ahead, the timer shows under ten seconds and the bonus
		// button appears only after it runs out.
		Boot("Start Bonus Stage", 1, "Unlock Bonus Stage First Time", 1, "Bonus Stage Date", Date(8));
		OpenMap();
		Assert.StartsWith("00:00:0", Text("Bonus Time"));
		Assert.Null(Shown("Map/8"));
		Run("wait 8");
		Assert.NotNull(Shown("Map/8"));
		Assert.Equal(1, PlayerPrefs.GetInt("Bonus Stage Unlocked"));

		// With the date passed, playing the bonus stage uses it up and sets the next date about an
		// hour ahead, which the map timer then counts down.
		Boot("Start Bonus Stage", 1, "Unlock Bonus Stage First Time", 1, "Bonus Stage Date", Date(-1));
		OpenMap();
		Run("wait 0.5", "tap Play Bonus", "wait 0.5", "tap 30 Sec", "wait 3");
		Assert.Equal(8, Game.currentThemeIndex);
		Assert.Equal("Ballet", Application.loadedLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt("Bonus Stage Unlocked"));
		Assert.True(Game.futureDate > DateTime.Now.AddMinutes(59));
		Run("tap Pause", "wait 0.5", "tap Main Menu", "wait 1");
		Assert.StartsWith("00:59:5", Text("Bonus Time"));
		Assert.Null(Shown("Map/8"));

		// With everything unlocked, the bonus stage shows whatever the date, and no timer is
		// shown.
		Boot("Everything Unlocked", 1, "Unlock Bonus Stage First Time", 1, "Bonus Stage Date", Date(3600));
		OpenMap();
		Assert.NotNull(Shown("Map/8"));
		Assert.Null(Shown("Bonus Timer"));
	}

	[Fact]
	public void ThoughtBubbleShowsAStarredBuildingEveryTwentySeconds()
	{
		Boot("Stages Unlocked", 2, "Stars Awarded 0", 1, "Stars Awarded 1", 2);
		OpenMap();
		// The bubble appears between 19 and 20.5 seconds, showing a building only from a stage
		// with stars, so never stage 2's.
		Run("wait 19");
		Assert.Null(Shown("Bubble Dancer 1"));
		Run("wait 1.5");
		Assert.NotNull(Shown("Bubble Dancer 1"));
		Assert.True(Shown("Building 0") != null || Shown("Building 1") != null);
		Assert.Null(Shown("Building 2"));
	}
}
