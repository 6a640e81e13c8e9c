// Jobs 1 to 7: start and app.
using System;
using System.Globalization;
using System.Linq;
using TabTale.Plugins.PSDK;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void BootLoadsTheMainMenuAndCountsTheLaunch()
	{
		// The loading group must be gone and the main menu shown, with the saved stage count
		// already loaded.
		Boot("Stages Unlocked", 3);
		Assert.Null(Shown("Loading Group"));
		Assert.NotNull(Shown("Main Menu Panel/Play"));
		Assert.Equal(3, Game.noOfStagesUnlocked);
		// The launch count lives only under the encrypted prefs; the plain key must stay absent.
		Assert.Equal(1, EncPlayerPrefs.GetInt("LaunchCount"));
		Assert.False(PlayerPrefs.HasKey("LaunchCount"));
		Assert.True(Printed("[store] restore transactions"));
		Assert.True(Printed("[ad] location sessionStart"));
		Assert.Equal(1, RateItHandler.bootupCount);
	}

	[Fact]
	public void EventsLoggedBeforeTheSdkIsReadyArriveOnceItIs()
	{
		// Host.Start's steps, stopped before the first frame: TTCommon is awake, the SDK not set up.
		Engine.PrefsFile = null;
		Engine.Reset();
		Scenes.Register();
		Engine.LoadFirstLevel();
		// The event logged before the SDK is set up is not printed yet. It is delivered exactly
		// once, with its parameters, after a tenth of a second.
		TTCommon.LogEvent("Early", false, "Key", "Value");
		Assert.False(Printed("[analytics] Early"));
		Run("wait 0.1");
		Assert.Single(Engine.Lines, line => line == "[analytics] Early Key=Value");
	}

	[Fact]
	public void InterstitialsMuteAndRestoreSoundAndStopOnceAdsAreRemoved()
	{
		Boot("Tutorial On", 0, "Tutorial Played", 1);
		// The session-start interstitial has come and gone.
		Assert.Equal(new[] { 1f }, Volumes());
		// The handler records the volumes at the moment the interstitial is shown.
		float[] whileShown = null;
		PsdkSingleton<PsdkLocationListnerService>.Instance.onShownEvent += location => whileShown = Volumes();
		OpenMap();
		Run("tap Map/0", "wait 2.5");
		// Earlier output is forgotten so the interstitial check below concerns this exit from the
		// act, not the session-start one.
		ForgetPrinted();
		Run("tap Pause", "wait 0.5", "tap Main Menu", "wait 1");
		Assert.True(Printed("[ad] location interstitial"));
		Assert.Equal(new[] { 0f }, whileShown);
		// The banner must come back after it was hidden: its last show follows its first hide.
		Assert.True(Engine.Lines.FindLastIndex(l => l == "[ad] banner shown") > Engine.Lines.IndexOf("[ad] banner hidden"));

		Unibiller.CompletePurchaseForTest(GlobalObject.removeAdsInAppIdentifier);
		ForgetPrinted();
		// After the Sound tap every audio source reads 0. More Games still opens its location even
		// though ads are removed.
		Run("back", "tap Settings", "wait 0.5", "tap Sound", "tap More Games", "wait 0.5");
		Assert.True(Printed("[ad] location moreApps"));
		Assert.Equal(new[] { 0f }, Volumes());
		Assert.False(Printed("[ad] banner shown"));
		OpenMap();
		Run("tap Map/0", "wait 2.5");
		// Checking the level name shows that the act scene was really entered before exiting it
		// again.
		Assert.Equal("Ballet", Application.loadedLevelName);
		Run("tap Pause", "wait 0.5", "tap Main Menu", "wait 1");
		Assert.NotNull(Shown("Map"));
		// With ads removed, leaving an act shows no interstitial.
		Assert.False(Printed("[ad] location interstitial"));
	}

	static float[] Volumes()
	{
		// Distinct volumes over all audio sources; a one-element result means every source shares
		// that volume.
		return UnityEngine.Object.FindObjectsOfType<AudioSource>().Select(a => a.volume).Distinct().ToArray();
	}

	[Fact]
	public void BackClosesTheTopmostScreenThenAsksToQuit()
	{
		// A boot count of 4 brings up the rate popup on this boot, and one unlocked stage makes
		// Map/1 tappable.
		Boot("Bootup Count", 4, "Stages Unlocked", 1);
		Run("wait 1");
		Back("UI Root/Panel - Rate(Clone)", "Main Menu Panel");
		Run("tap Play", "wait 0.5", "tap Dancer Select/Store", "wait 0.5");
		Back("UI Root/Store", "Dancer Select");
		Back("Dancer Select", "Main Menu Panel");
		OpenMap();
		Run("tap Map/1", "wait 0.5");
		Back("Invitation", "Map");
		Run("tap Map/1", "wait 0.5", "tap Proceed", "wait 0.5");
		Back("Program Select", "Map");
		Back("Map", "Main Menu Panel");
		Assert.False(Printed("[alert]"));
		// Yes on another alert does not quit.
		NativeAlertManager.instance.ShowAlertWindowWithButtons("Sure?", "Go on?", "No", "Yes", "Yes", string.Empty, null);
		Run("alert Yes");
		Assert.False(Engine.QuitRequested);
		Run("back");
		Assert.True(Printed("[alert] Quit Game"));
		Run("alert Yes");
		Assert.True(Engine.QuitRequested);
	}

	/// <summary>
	/// The screen must be visible before back and gone after it, while the screen beneath stays
	/// visible.
	/// </summary>
	void Back(string closes, string stays)
	{
		Assert.NotNull(Shown(closes));
		Run("back");
		Assert.Null(Shown(closes));
		Assert.NotNull(Shown(stays));
	}

	[Fact]
	public void GoingToTheBackgroundLogsAndSchedulesRemindersAndResumeCancelsThem()
	{
		// The bonus-stage date is an hour in the past, so the bonus popup is due.
		Boot("Start Bonus Stage", 1, "Unlock Bonus Stage First Time", 1, "Bonus Stage Date", DateTime.Now.AddHours(-1).ToBinary().ToString(CultureInfo.InvariantCulture));
		Run("pause");
		Assert.True(Printed("[analytics] Closed_App Scene_Name=Cover_Page"));
		Assert.Equal(12, LocalNotification.Pending.Count);
		// The second reminder fires at 17:00 tomorrow, within two seconds.
		Assert.Equal(DateTime.Today.AddDays(1).AddHours(17), LocalNotification.Pending[1].FireTime, TimeSpan.FromSeconds(2));
		Assert.Equal(DayOfWeek.Friday, LocalNotification.Pending[18].FireTime.DayOfWeek);
		Run("resume");
		Assert.Empty(LocalNotification.Pending);
		// Every one of the twelve reminders is cancelled on resume, each with its own log line.
		Assert.Equal(12, Engine.Lines.Count(line => line.StartsWith("[notification] ") && line.EndsWith(" cancelled")));
		OpenMap();
		Assert.NotNull(Shown("Bonus Stage Popup"));
		// A pause and resume right after closing the popup does not bring it back at once; it
		// reappears only after 1.1 seconds.
		Run("tap Bonus Stage Popup/Close", "pause", "resume");
		Assert.Null(Shown("Bonus Stage Popup"));
		Run("wait 1.1");
		Assert.NotNull(Shown("Bonus Stage Popup"));
	}

	[Theory]
	[InlineData("Later", 0)]
	[InlineData("Don't Show Again,Later", 1)]
	[InlineData("Rate Now", 1)]
	public void TheFifthBootOpensTheRatePopupAndEachAnswerClosesIt(string taps, int neverShow)
	{
		// The menu starts 0.2 s into the boot, so the popup is due at 1.7 s.
		Boot("Bootup Count", 4);
		Run("wait 0.6");
		Assert.Null(RatePopupScript.instance);
		Run("wait 0.1");
		Assert.NotNull(Shown("UI Root/Panel - Rate(Clone)"));
		// The boot counter is set back to 0 as soon as the popup opens.
		Assert.Equal(0, PlayerPrefs.GetInt("Bootup Count"));
		// Comma-separated answers become separate taps, so Don't Show Again is followed by Later.
		Run(taps.Split(',').Select(t => "tap " + t).ToArray());
		Run("wait 0.1");
		Assert.Null(RatePopupScript.instance);
		Assert.Equal(neverShow, PlayerPrefs.GetInt("Never Show Popup"));
		// The store page opens only for Rate Now.
		Assert.Equal(taps == "Rate Now", Printed("[open url] " + GameVariables.storeURL));
	}

	[Fact]
	public void PurchasesFailUnpaidAndACompletedOneRefreshesTheStore()
	{
		// Three pieces are owned; removing ads is the one left.
		Boot("Players Purchased", 1, "Moves Purchased", 1, "Endless Purchased", 1);
		Run("tap Main Menu Panel/Store", "wait 0.5", "tap No Ads");
		// A cancelled purchase is logged both as a store result and as a Failed_Purchase event,
		// and the price text stays "Get it!".
		Assert.True(Printed("[store] purchase " + GlobalObject.removeAdsInAppIdentifier + ": cancelled"));
		Assert.True(Printed("[analytics] Failed_Purchase Failed_Reason=Cancelled"));
		StoreScreenScript store = StoreScreenScript.instance;
		Assert.Equal("Get it!", store.adsPriceText.text);
		// Completing the ads purchase supplies the fourth piece, so the full unlock is set and
		// saved. The open store refreshes both offers to Owned and disables their buttons.
		Unibiller.CompletePurchaseForTest(GlobalObject.removeAdsInAppIdentifier);
		Assert.Equal(1, Game.adsIAPDone);
		Assert.Equal(1, Game.isEverythingUnlocked);
		Assert.Equal(1, PlayerPrefs.GetInt("Everything Unlocked"));
		Assert.Equal("Owned", store.adsPriceText.text);
		Assert.Equal("Owned", store.fullVersionPriceText.text);
		Assert.False(store.noAdsButton.GetComponent<UIButton>().enabled);
		Assert.False(store.getFullVersionButton.GetComponent<UIButton>().enabled);
	}
}
