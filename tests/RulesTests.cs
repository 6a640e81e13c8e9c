// The rules the jobs rest on (score, idle penalty, clock, saves, SGFCoroutine, purchase flags), each
// through the running game.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class RulesTests : GameTest
{
	/// <summary>
	/// Stage 7 is played as a 30-second act, and the three star thresholds are read from the
	/// running controller so the test does not depend on their values.
	/// </summary>
	[Fact]
	public void MovesScoreBonusesOnceLockUntilTheirClipEndsAndReachGoldInAMinute()
	{
		Boot("Tutorial On", 0, "Stages Unlocked", 7);
		OpenMap();
		Run("tap Map/7", "wait 1", "tap Proceed", "wait 1", "tap 30 Sec", "wait 3");
		BalletGameController act = BalletGameController.instance;
		BalletScoreManager score = BalletScoreManager.instance;
		// The thresholds are kept in bronze, silver, gold order, so the number of thresholds the
		// score has reached equals the stars that should be earned.
		float[] stars = { act.scoreToGetBronze, act.scoreToGetSilver, act.scoreToGetGold };
		// 1 + 0.5 first use; Spin02 tapped during Spin01's clip scores nothing
		Run("tap Spin01", "wait 0.5", "tap Spin02", "wait 0.6");
		Assert.Equal(1.5, score.currentActScore, 3);
		// + 1 + 0.1 in sequence + 0.5 first use
		Dance("Spin02");
		// Worked through: 1.5 from the first two taps, then 1 + 0.1 + 0.5 for Spin02 gives 3.1.
		Assert.Equal(3.1, score.currentActScore, 3);
		// Spin01 and Spin02 have been used, so the loop starts at index 2 and keeps cycling
		// through six free moves. It stops when gold is reached, or after 58 moves so that a
		// stalled score cannot loop forever.
		for (int i = 2; score.starsEarned < 3 && i < 60; i++)
		{
			Dance(FreeMoves[i % 6]);
			// The check runs after every move, so a star awarded late, early or twice fails
			// straight away rather than only at the end.
			Assert.Equal(stars.Count(s => score.currentActScore >= s), score.starsEarned);
		}
		Assert.Equal(3, score.starsEarned);
		Assert.True(BalletTimeManager.instance.timeLeft > 0);
		// The star sound must play exactly three times, once per star and never again for a star
		// already earned.
		Assert.Equal(3, Engine.Lines.Count(line => line == "[sound] starEnterSound"));
	}

	[Fact]
	public void IdlePenaltyStopsWhileTheMovesOfferPausesTheAct()
	{
		// The score right after Spin01 is the reference, and three seconds of standing still must
		// not lower it while the state reads Pause.
		StartPractice();
		Dance("Spin01");
		float top = BalletScoreManager.instance.currentActScore;
		Run("tap Jump01", "wait 3");
		Assert.Equal(Game.GameState.Pause, Game.gameState);
		Assert.Equal(top, BalletScoreManager.instance.currentActScore);
	}

	[Fact]
	public void SavedValuesLoadAndSaveBackSessionStateStaysAndResetKeepsPurchases()
	{
		// The extra ticks give the date a sub-second part, so a save or load that rounded the time
		// would change the binary string and fail the comparison below.
		string date = DateTime.Now.AddDays(2).AddTicks(1234567).ToBinary().ToString(CultureInfo.InvariantCulture);
		// Each key gets a distinct value, i + 2, from 2 to 18. A key read into the wrong field
		// therefore shows up as a wrong number, not as a coincidental match.
		string[] keys = { "Stages Unlocked", "Stars Awarded 0", "Stars Awarded 8", "Player Unlocked 3", "Players Purchased",
			"Moves Purchased", "Endless Purchased", "Everything Unlocked", "Ads IAP Done", "USA Completed", "Brazil Completed",
			"Start Bonus Stage", "Bonus Stage Unlocked", "Unlock Bonus Stage First Time", "Delay Bonus Stage Invitation",
			"Sound Status", "Tutorial Played" };
		object[] saved = keys.SelectMany((key, i) => new object[] { key, i + 2 }).Concat(new object[] { "Tutorial On", 0, "Bonus Stage Date", date }).ToArray();
		Boot(saved);
		// The fields are listed in the same order as the keys, so Range(2, 17) lines each field up
		// with its own key's value.
		Assert.Equal(Enumerable.Range(2, 17), new[] { Game.noOfStagesUnlocked, Game.starsAwarded[0], Game.starsAwarded[8],
			Game.isplayerUnlocked[3], Game.isPlayerPurchased, Game.isMovesPurchased, Game.isEndlessPurchased, Game.isEverythingUnlocked,
			Game.adsIAPDone, Game.isUSACompleted, Game.isBrazilCompleted, Game.startBonusStage, Game.bonusStageUnlocked,
			Game.unlockBonusStageFirstTime, Game.delayBonusStageInvitation, Game.soundStatus, Game.isTutorialPlayed });
		Assert.False(Game.isTutorialOn);
		Assert.Equal(date, Game.futureDate.ToBinary().ToString(CultureInfo.InvariantCulture));

		// Prefs are wiped before saving, so every key read back must have been written by
		// SaveGameSettings. The -1 default makes a missing int key fail.
		PlayerPrefs.DeleteAll();
		Game.SaveGameSettings();
		// The loop steps through key/value pairs, reading ints with GetInt and the date string
		// with GetString.
		for (int i = 0; i < saved.Length; i += 2)
			Assert.Equal(saved[i + 1], saved[i + 1] is int ? PlayerPrefs.GetInt((string)saved[i], -1) : PlayerPrefs.GetString((string)saved[i]));

		Game.Reset();
		// The progress fields and two of their saved keys must add up to 0 after Reset, which
		// shows that Reset both clears the fields and writes the cleared values back.
		Assert.Equal(0, Game.noOfStagesUnlocked + Game.starsAwarded.Sum() + Game.isUSACompleted + Game.isBrazilCompleted
			+ Game.startBonusStage + Game.bonusStageUnlocked + Game.unlockBonusStageFirstTime + Game.delayBonusStageInvitation
			+ Game.isTutorialPlayed + PlayerPrefs.GetInt("Stages Unlocked") + PlayerPrefs.GetInt("Stars Awarded 8"));
		Assert.True(Game.isTutorialOn);
		// Reset moves the bonus-stage date to the present, allowing five seconds of slack.
		Assert.InRange(Game.futureDate, DateTime.Now.AddSeconds(-5), DateTime.Now);
		// Purchases, the player unlock and the sound setting keep their loaded values (5 to 10,
		// and 17). The saved Moves Purchased value of 7 also survives.
		Assert.Equal(new[] { 5, 6, 7, 8, 9, 10, 17, 7 }, new[] { Game.isplayerUnlocked[3], Game.isPlayerPurchased, Game.isMovesPurchased,
			Game.isEndlessPurchased, Game.isEverythingUnlocked, Game.adsIAPDone, Game.soundStatus, PlayerPrefs.GetInt("Moves Purchased") });
	}

	/// <summary>
	/// The flag is zeroed through the ref, the check is read, and the flag is then set back to 1.
	/// This assumes the flag was 1 beforehand, so each later call starts again from all four pieces
	/// owned.
	/// </summary>
	static bool AvailableWithout(ref int piece)
	{
		piece = 0;
		bool available = Game.isEverythingAvailable();
		piece = 1;
		return available;
	}

	[Fact]
	public void EverythingIsAvailableWithTheFlagOrAllFourPieces()
	{
		// All four pieces are loaded as owned, but the Everything Unlocked flag is not.
		Boot("Players Purchased", 1, "Moves Purchased", 1, "Endless Purchased", 1, "Ads IAP Done", 1);
		Assert.True(Game.isEverythingAvailable());
		Assert.False(AvailableWithout(ref Game.isPlayerPurchased));
		Assert.False(AvailableWithout(ref Game.isMovesPurchased));
		Assert.False(AvailableWithout(ref Game.isEndlessPurchased));
		Assert.False(AvailableWithout(ref Game.adsIAPDone));
		// A second boot with only the flag set shows that the flag alone is enough.
		Boot("Everything Unlocked", 1);
		Assert.True(Game.isEverythingAvailable());
	}

	[Fact]
	public void SgfCoroutineGivesItsFirstValueOfTypeOrItsFailureOrItsCancel()
	{
		Boot();
		bool ranOn = false;
		// The 5 is the first int yielded. ranOn stays false only if the coroutine stops at its
		// first value of the requested type instead of running on.
		IEnumerator Values()
		{
			yield return null;
			yield return "text";
			yield return 5;
			ranOn = true;
			yield return 7;
		}
		IEnumerator Fails()
		{
			yield return null;
			throw new InvalidOperationException("broken");
		}
		IEnumerator Forever()
		{
			while (true)
				yield return null;
		}
		SGFCoroutine<int> values = TTCommon.StartSGFCoroutine<int>(Values());
		SGFCoroutine<int> fails = TTCommon.StartSGFCoroutine<int>(Fails());
		SGFCoroutine<int> cancelled = TTCommon.StartSGFCoroutine<int>(Forever());
		// Cancel falls between the two waits, so Forever has already been running when it is
		// stopped.
		Run("wait 0.2");
		cancelled.Cancel();
		Run("wait 0.2");
		Assert.Equal(5, values.Result);
		Assert.False(ranOn);
		Assert.Equal("broken", Assert.Throws<InvalidOperationException>(() => fails.Result).Message);
		// Reading Result again throws the very object stored in RunException, not a fresh copy.
		Assert.Same(fails.RunException, Assert.Throws<InvalidOperationException>(() => fails.Result));
		Assert.Throws<SGFCoroutineCancelledException>(() => cancelled.Result);
		Assert.False(fails.IsRunning || cancelled.IsRunning);
	}

	/// <summary>
	/// The order is player, moves, endless, ads, then the everything flag; the arrays in the test
	/// below follow it.
	/// </summary>
	static int[] PurchaseFlags()
	{
		return new[] { Game.isPlayerPurchased, Game.isMovesPurchased, Game.isEndlessPurchased, Game.adsIAPDone, Game.isEverythingUnlocked };
	}

	[Fact]
	public void EachPurchaseSetsItsFlagsAndThePiecesCompleteTheFullUnlock()
	{
		Boot();
		// Removing ads sets only its own flag.
		Unibiller.CompletePurchaseForTest(GlobalObject.removeAdsInAppIdentifier);
		Assert.Equal(new[] { 0, 0, 0, 1, 0 }, PurchaseFlags());
		// Unlocking all players also opens each of the four player slots.
		Unibiller.CompletePurchaseForTest(GlobalObject.unLockAllPlayerInAppIdentifier);
		Assert.Equal(new[] { 1, 1, 1, 1 }, Game.isplayerUnlocked);
		Assert.Equal(new[] { 1, 0, 0, 1, 0 }, PurchaseFlags());
		Unibiller.CompletePurchaseForTest(GlobalObject.unlockAllMovesInAppIdentifier);
		Assert.Equal(new[] { 1, 1, 0, 1, 0 }, PurchaseFlags());
		// Endless is the last missing piece here, so it also raises the everything flag and saves
		// it.
		Unibiller.CompletePurchaseForTest(GlobalObject.unlockEndlessModeIdentifier);
		Assert.Equal(new[] { 1, 1, 1, 1, 1 }, PurchaseFlags());
		Assert.Equal(1, PlayerPrefs.GetInt("Everything Unlocked"));

		// On a fresh boot, the single full-unlock purchase sets every flag and opens every player
		// slot.
		Boot();
		Unibiller.CompletePurchaseForTest(GlobalObject.unlockEverythingInAppIdentifier);
		Assert.Equal(new[] { 1, 1, 1, 1 }, Game.isplayerUnlocked);
		Assert.Equal(new[] { 1, 1, 1, 1, 1 }, PurchaseFlags());
	}
}
