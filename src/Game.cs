using UnityEngine;
using System.Globalization;

/// <summary>
/// Session state, fixed data, and the progress, purchases and settings kept in PlayerPrefs.
/// </summary>
public static class Game
{
	public enum GameState
	{
		Start,
		Playing,
		Pause,
		Finish,
		GameOver
	}

	// Session state: never loaded or saved, so a load in a later scene cannot undo a menu choice.
	public static GameState gameState = GameState.Start;
	public static int currentThemeIndex;
	public static int currentPlayerIndex;
	public static bool isEndlessMode;
	public static bool isReadyForAppStore = true;

	// Dancer names are sprite names and Resources paths "CharactersNew/<name>".
	public static string[] playerNames = {"Lily", "Rose", "Mia", "Zoe"};
	public static int totalNumberOfPlayers = playerNames.Length;
	// The last regular stage; 8 is the bonus stage.
	public static int totalNumberOfStages = 7;
	public static string[] balletLocation = {"Practice", "USA", "Brazil", "South Africa", "Australia", "Japan", "France", "Russia", "BonusStage"};

	// Saved values, set here to a new player's.
	public static int noOfStagesUnlocked = 0;
	public static int[] starsAwarded = new int[9];
	public static int[] isplayerUnlocked = {1, 1, 0, 0};
	public static int isPlayerPurchased;
	public static int isMovesPurchased;
	public static int isEndlessPurchased;
	public static int isEverythingUnlocked;
	public static int adsIAPDone;
	public static int isUSACompleted;
	public static int isBrazilCompleted;
	public static int startBonusStage;
	public static int bonusStageUnlocked;
	public static int unlockBonusStageFirstTime;
	public static int delayBonusStageInvitation;
	public static System.DateTime futureDate = System.DateTime.Now;
	public static int soundStatus = 1;
	public static bool isTutorialOn = true;
	public static int isTutorialPlayed;

	public static void LoadGameSettings()
	{
		noOfStagesUnlocked = PlayerPrefs.GetInt("Stages Unlocked", 0);
		for(int i = 0; i < starsAwarded.Length; i++)
		{
			starsAwarded[i] = PlayerPrefs.GetInt("Stars Awarded " + i, 0);
		}
		for(int i = 0; i < totalNumberOfPlayers; i++)
		{
			isplayerUnlocked[i] = PlayerPrefs.GetInt("Player Unlocked " + i, (i < 2) ? 1 : 0);
		}
		isPlayerPurchased = PlayerPrefs.GetInt("Players Purchased", 0);
		isMovesPurchased = PlayerPrefs.GetInt("Moves Purchased", 0);
		isEndlessPurchased = PlayerPrefs.GetInt("Endless Purchased", 0);
		isEverythingUnlocked = PlayerPrefs.GetInt("Everything Unlocked", 0);
		// TTCommon reads this key itself to stop interstitials and banners.
		adsIAPDone = PlayerPrefs.GetInt(TTCommon.kHasPurchasedAdsRemoval, 0);
		isUSACompleted = PlayerPrefs.GetInt("USA Completed", 0);
		isBrazilCompleted = PlayerPrefs.GetInt("Brazil Completed", 0);
		startBonusStage = PlayerPrefs.GetInt("Start Bonus Stage", 0);
		bonusStageUnlocked = PlayerPrefs.GetInt("Bonus Stage Unlocked", 0);
		unlockBonusStageFirstTime = PlayerPrefs.GetInt("Unlock Bonus Stage First Time", 0);
		delayBonusStageInvitation = PlayerPrefs.GetInt("Delay Bonus Stage Invitation", 0);
		// Kept as DateTime.ToBinary text, which loses nothing.
		string date = PlayerPrefs.GetString("Bonus Stage Date", System.DateTime.Now.ToBinary().ToString(CultureInfo.InvariantCulture));
		futureDate = System.DateTime.FromBinary(long.Parse(date, CultureInfo.InvariantCulture));
		soundStatus = PlayerPrefs.GetInt("Sound Status", 1);
		isTutorialOn = PlayerPrefs.GetInt("Tutorial On", 1) == 1;
		isTutorialPlayed = PlayerPrefs.GetInt("Tutorial Played", 0);
	}

	public static void SaveGameSettings()
	{
		PlayerPrefs.SetInt("Stages Unlocked", noOfStagesUnlocked);
		for(int i = 0; i < starsAwarded.Length; i++)
		{
			PlayerPrefs.SetInt("Stars Awarded " + i, starsAwarded[i]);
		}
		for(int i = 0; i < totalNumberOfPlayers; i++)
		{
			PlayerPrefs.SetInt("Player Unlocked " + i, isplayerUnlocked[i]);
		}
		PlayerPrefs.SetInt("Players Purchased", isPlayerPurchased);
		PlayerPrefs.SetInt("Moves Purchased", isMovesPurchased);
		PlayerPrefs.SetInt("Endless Purchased", isEndlessPurchased);
		PlayerPrefs.SetInt("Everything Unlocked", isEverythingUnlocked);
		PlayerPrefs.SetInt(TTCommon.kHasPurchasedAdsRemoval, adsIAPDone);
		PlayerPrefs.SetInt("USA Completed", isUSACompleted);
		PlayerPrefs.SetInt("Brazil Completed", isBrazilCompleted);
		PlayerPrefs.SetInt("Start Bonus Stage", startBonusStage);
		PlayerPrefs.SetInt("Bonus Stage Unlocked", bonusStageUnlocked);
		PlayerPrefs.SetInt("Unlock Bonus Stage First Time", unlockBonusStageFirstTime);
		PlayerPrefs.SetInt("Delay Bonus Stage Invitation", delayBonusStageInvitation);
		PlayerPrefs.SetString("Bonus Stage Date", futureDate.ToBinary().ToString(CultureInfo.InvariantCulture));
		PlayerPrefs.SetInt("Sound Status", soundStatus);
		PlayerPrefs.SetInt("Tutorial On", isTutorialOn ? 1 : 0);
		PlayerPrefs.SetInt("Tutorial Played", isTutorialPlayed);
		PlayerPrefs.Save();
	}

	public static void LoadCurrentGameStage()
	{
		string stageString = string.Format("Environments/{0}", balletLocation[currentThemeIndex]);
		GameObject stageObject = Resources.Load(stageString) as GameObject;
		Object.Instantiate(stageObject);
	}

	// The bonus stage opens an hour from now; callers save.
	public static void SetBonusStageFutureDate()
	{
		futureDate = System.DateTime.Now.AddHours(1);
	}

	public static bool isEverythingAvailable()
	{
		if(isEverythingUnlocked == 1)
			return true;

		return isPlayerPurchased == 1 && isMovesPurchased == 1 && isEndlessPurchased == 1 && adsIAPDone == 1;
	}

	/// <summary>
	/// Progress goes back to a new player's; purchases, dancer unlocks and sound stay.
	/// </summary>
	public static void Reset()
	{
		noOfStagesUnlocked = 0;
		for(int i = 0; i < starsAwarded.Length; i++)
		{
			starsAwarded[i] = 0;
		}
		isUSACompleted = 0;
		isBrazilCompleted = 0;
		startBonusStage = 0;
		bonusStageUnlocked = 0;
		unlockBonusStageFirstTime = 0;
		delayBonusStageInvitation = 0;
		futureDate = System.DateTime.Now;
		isTutorialOn = true;
		isTutorialPlayed = 0;
		SaveGameSettings();
	}
}
