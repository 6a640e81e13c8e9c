/*
 * Loads the game and handles purchases, and survives scene loads. It waits up to five real seconds
 * for Unibiller to initialise, loads game settings, then loads the Main Menu scene additively
 * while filling a loading bar. When the app pauses it logs where the player was. On each completed
 * purchase it sets the matching Game flags, refreshes whichever screens exist at that moment and
 * saves the settings.
 */
using UnityEngine;
using System.Collections;

public class GlobalObject : MonoBehaviour
{
	public GameObject loadingGroup;
	public UISlider loadingBar;

	public static string unLockAllPlayerInAppIdentifier = "com.selterex.ballet.dancers";
	public static string unlockAllMovesInAppIdentifier = "com.selterex.ballet.moves";
	public static string unlockEverythingInAppIdentifier = "com.selterex.ballet.fullversion";
	public static string unlockEndlessModeIdentifier = "com.selterex.ballet.mode";
	public static string removeAdsInAppIdentifier = "com.selterex.ballet.noads";

	bool firstRun = true;
	bool _inBackground;
	
	public static GlobalObject instance ;
	// Use this for initialization
	void Awake()
	{
		// Only the first instance becomes the static instance; a later copy still subscribes and
		// stays loaded.
		if (instance == null) {
			instance = this;
		}
	    
		// The handler is attached once here. Because the object is kept across scene loads,
		// purchase events keep reaching it after the menu scene changes.
		Unibiller.onPurchaseCompleteEvent +=  HandleonPurchaseCompleteEvent;
	
		DontDestroyOnLoad(transform.gameObject);
	}

	void Start()
	{
		Debug.Log("GlobalObject OnStart");
		StartCoroutine(AutoLoadMainMenu());
	}
	
	IEnumerator AutoLoadMainMenu()
	{
		if(Unibiller.Initialised == false)
		{
			// Deadline five real seconds from now; the loop also ends as soon as Unibiller reports
			// it is initialised.
			var timer = Time.realtimeSinceStartup+5.0f;
			while(Time.realtimeSinceStartup <= timer && Unibiller.Initialised == false)
			{
				// The bar moves to 0.05 over the wait: 1s in gives 0.05*(1/5) = 0.01.
				SetProgress(0.05f*((Time.realtimeSinceStartup-timer+5.0f)/5.0f));
				yield return null;
			}
		}
		
		// After the wait, the bar jumps to 0.21 whether or not initialisation succeeded.
		SetProgress(0.21f);
		
		Game.LoadGameSettings();
		
		StartCoroutine(LoadMainMenu());
	}
	
	IEnumerator LoadMainMenu()
	{
		var loadGameLevel = Application.LoadLevelAdditiveAsync("Main Menu");
		// Scene loading fills the top 77% of the bar: progress p shows as 0.23 + 0.77p, so 0 gives
		// 0.23, 0.5 gives 0.615 and 1 gives 1.0.
		var levelPercentage = 77.0f/100.0f;
		while(loadGameLevel.isDone == false)
		{
			SetProgress(1-levelPercentage+loadGameLevel.progress*levelPercentage);
			
			yield return null;
		}
		
		Destroy(loadingGroup);
		// Two frames pass after the loading group is destroyed, and only then are unused assets
		// unloaded and a garbage collection forced.
		yield return null;
		yield return null;
		
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
	
	void SetProgress(float progress)
	{
		if(loadingBar != null)
		{
			loadingBar.value = progress;
		}
	}
	
		
	void OnApplicationPause(bool paused)
	{
		if(paused){
			string currentLocation="";
			// In the Ballet scene the location comes from the theme index. Any index outside 0 to
			// 7 reports France. If no listed case matches anywhere, the event is sent with an
			// empty scene name.
			if (Application.loadedLevelName == "Ballet") {
			if(Game.currentThemeIndex==0)
					currentLocation="Practice";
				else if(Game.currentThemeIndex==1)
					currentLocation="USA";
				else if(Game.currentThemeIndex==2)
					currentLocation="Brazil";
				else if(Game.currentThemeIndex==3)
				   currentLocation="South Africa";
				else if(Game.currentThemeIndex==4)
				   currentLocation="Australia";
				else if(Game.currentThemeIndex==5)
				   currentLocation="Japan";
				else if(Game.currentThemeIndex==6)
				   currentLocation="France";
				else if(Game.currentThemeIndex==7)
				  currentLocation="Russia";
				else
			      currentLocation="France";
			}
			else if (ScreenHandler.instance.mainMenuPanel.activeSelf){
				currentLocation="Cover_Page";
			}
			else if (ScreenHandler.instance.characterSelectPanel.activeSelf){
				currentLocation="Dancer_Select";
			}
			else if (ScreenHandler.instance.programSelectScreen.gameObject.activeSelf){
				currentLocation="Map";
			}
			
			TTCommon.LogEvent("Closed_App", false, new string[]{"Scene_Name", currentLocation});
		}
	}
	
	void OnDestroy()
	{
		instance = null;
	}
	
	public void MoreGames()
	{
		TTCommon.Instance.ShowAppShelf(TTCommon.kMoreAppsKey);
	}
	
	void HandleonPurchaseCompleteEvent (PurchaseEvent obj)
	{
		// A purchase event with no item changes nothing and saves nothing.
		if(obj.PurchasedItem == null)
		  return;

		var id = obj.PurchasedItem.Id;
		if(id == removeAdsInAppIdentifier)
		{
			Game.adsIAPDone=1;
			TTCommon.Instance.HideBannerAds();
		}
		else if(id == unLockAllPlayerInAppIdentifier)
		{
		
			// Marks every dancer slot from 0 to totalNumberOfPlayers - 1 as unlocked.
			for(int i=0;i<Game.totalNumberOfPlayers;i++)
			{
				Game.isplayerUnlocked[i] = 1;
			}
			Game.isPlayerPurchased = 1;
		}
		else if(id == unlockAllMovesInAppIdentifier)
		{
			Game.isMovesPurchased = 1;
			
		}
		else if(id == unlockEndlessModeIdentifier)
		{
			
			Game.isEndlessPurchased = 1;
		}
		else if(id == unlockEverythingInAppIdentifier)
		{
			for(int i=0;i<Game.totalNumberOfPlayers;i++)
			{
				Game.isplayerUnlocked[i] = 1;
			}
			Game.isPlayerPurchased = 1;
			Game.isMovesPurchased = 1;
			Game.isEndlessPurchased = 1;
			Game.isEverythingUnlocked = 1;
			
			Game.adsIAPDone=1;
			TTCommon.Instance.HideBannerAds();
			
		}
		
		// Buying the last separate pack can complete the full set, so isEverythingAvailable also
		// sets the everything flag here.
		if(Game.isEverythingAvailable())
		{
			Game.isEverythingUnlocked  = 1;
		}
		//move anything to this method that should be reinit after purchase has been complete
		if(PlayerSelectScreen.instance)
		{
			PlayerSelectScreen.instance.Refresh();
		}
		
		if(MoveButtonsManager.instance)
		{
			MoveButtonsManager.instance.Refresh();
		}
		
		if(UnlockMovesPopup.instance)
		{
			UnlockMovesPopup.instance.CloseButtonClicked();
		}
		
		if(StageSelectScreen.instance)
		{
			StageSelectScreen.instance.RefreshScreen();
		}
		
		if(StoreScreenScript.instance)
		{
			StoreScreenScript.instance.RefreshScreen();
		}
		
		if(MainMenuScreenScript.instance)
		{
			MainMenuScreenScript.instance.CheckForStoreButtons();
		}
		
		if(SelectProgramScreen.instance)
		{
			SelectProgramScreen.instance.RefreshScreen();
		}
		
		// Saving comes last, so the stored settings hold every flag set above.
		Game.SaveGameSettings();
	}
}
