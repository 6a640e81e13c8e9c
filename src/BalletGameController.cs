/*
 * Runs one act of the ballet game. Awake loads the saved settings and the current stage, then sets
 * the bronze, silver and gold score thresholds from the stage's maximum score scaled by the play
 * duration. Start spawns the chosen character. OnTimeOver ends the act and either offers a
 * rewarded video or shows the result screen. ShowPopups saves progress and then opens the
 * moves-purchase screen or returns to the main menu. Other scripts reach it through the static
 * instance and share state through the static Game fields.
 */
using TabTale.Plugins.PSDK;
using UnityEngine;

//Main Game Controller
public class BalletGameController : MonoBehaviour
{   
	public static BalletGameController instance;

	internal int maxScoreInCurrentAct;
	internal float scoreToPassAct;
	internal float scoreToGetBronze;
	internal float scoreToGetSilver;
	internal float scoreToGetGold;
	
	void Awake ()
	{ 
		instance = this;
		Game.LoadGameSettings();
		Game.LoadCurrentGameStage();
		
		//Calculate scores to pass the act. 
		maxScoreInCurrentAct = GameVariables.maxScoreInStages[Game.currentThemeIndex] * GameVariables.gamePlayDuration/60;
		scoreToGetBronze = maxScoreInCurrentAct * GameVariables.sliderValueToGetBronze;
		scoreToGetSilver = maxScoreInCurrentAct * GameVariables.sliderValueToGetSilver;
		scoreToGetGold = maxScoreInCurrentAct * GameVariables.sliderValueToGetGold;
		
		// Passing the act means reaching bronze, which is the same score that earns the first star
		// in BalletScoreManager.
		scoreToPassAct = scoreToGetBronze;
	}	
	
	void Start()
    {		
		//Instantiate character model
		string characterString = string.Format("CharactersNew/{0}",Game.playerNames[Game.currentPlayerIndex]);
		// If no prefab exists at this Resources path, Load returns null and the Instantiate below
		// fails.
		GameObject playerObject = Resources.Load(characterString) as GameObject;
		GameObject clone = (GameObject)Instantiate(playerObject,Vector3.zero,Quaternion.Euler(0,180,0));
		clone.name = playerObject.name;
		playerObject = null;
		// The local reference is cleared first so the loaded prefab no longer counts as in use
		// when unused assets are released.
		Resources.UnloadUnusedAssets();
		
		Game.gameState = Game.GameState.Start;
        // Disable bonus stage setting
        if (Game.currentThemeIndex == 8)
        {
            Game.bonusStageUnlocked = 0;
            Game.SetBonusStageFutureDate();
            Game.SaveGameSettings();
        }
    }
    internal void StartGame()
    {
        Game.gameState = Game.GameState.Playing;
    }

    internal void OnTimeOver()
    {
	    IPsdkRewardedAds rewardedAds = PSDKMgr.Instance.GetRewardedAdsService();
        Game.gameState = Game.GameState.Finish;
	 	PlayerMovementScript.instance.ActFinished();
	
		// The video offer appears only if the player is below bronze and an ad is ready right now.
		// Every other case goes straight to the result screen. Both calls go by string name after
		// 1 second.
		if (BalletScoreManager.instance.currentActScore < scoreToPassAct && rewardedAds != null && rewardedAds.IsAdReady())
        {
            //Play fail sound
			SoundFxManager.instance.levelFailSound.Play();

            GameplayUIController.instance.Invoke("ShowWatchVideoPopup", 1f);
		}
		else
		{
			GameplayUIController.instance.Invoke ("ShowFinalResultScreen",1f);
        }
    }

	public void ShowPopups()
	{				
		if(BalletScoreManager.instance.starsEarned > 0)
		{
			// This runs before SaveGameSettings raises noOfStagesUnlocked. The invitation check
			// therefore matches only when this stage was the furthest one unlocked.
			if(Game.currentThemeIndex == Game.totalNumberOfStages)
				MainMenuScreenScript.shouldShowCongratulationPopup = true;
			else if(Game.noOfStagesUnlocked == Game.currentThemeIndex)
				MainMenuScreenScript.shouldShowInvitationPopup = true;
		}		
		
		// Progress is saved before any scene load below can leave this scene.
		SaveGameSettings();
		// The purchase offer appears only for one or two stars, and only if moves were never
		// bought. Zero or three stars go straight to the map.
		if(BalletScoreManager.instance.starsEarned > 0 && BalletScoreManager.instance.starsEarned < 3 && Game.isMovesPurchased ==0)
		{			
			GameplayUIController.instance.Invoke("ShowPurchaseMovesScreen",1f);
		}
		else
		{
			MainMenuScreenScript.mainMenuCameraPosition = MainMenuScreenScript.CameraPosition.Map;

			if (TTCommon.Instance != null && Game.adsIAPDone == 0)
			{
				TTCommon.Instance.ShowInterstitial(TTCommon.kInterstitialKey);
			}
            
            Application.LoadLevel("Main Menu");
		}
	}
	
	void SaveGameSettings()
	{
		if (Game.currentThemeIndex == 1)
        {
            Game.isUSACompleted = 1;
			Game.startBonusStage = 1;
            Game.SetBonusStageFutureDate();
        }
        else if (Game.currentThemeIndex == 2)
        {
            Game.isBrazilCompleted = 1;
        }
		
		if(BalletScoreManager.instance.starsEarned >0 && Game.currentThemeIndex != 8)
		{
			// Max keeps replays of earlier stages from lowering the unlock count. The bonus stage
			// never unlocks a further stage.
			Game.noOfStagesUnlocked = Mathf.Max(Game.noOfStagesUnlocked,Game.currentThemeIndex+1);
		}
		
		// Only the best star count ever earned on the stage is kept.
		Game.starsAwarded[Game.currentThemeIndex] = Mathf.Max(Game.starsAwarded[Game.currentThemeIndex], BalletScoreManager.instance.starsEarned);
			
		Game.SaveGameSettings();
	}
}
