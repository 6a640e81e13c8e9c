/*
 * Main menu controller. On each Start it scales the reset container to zero when
 * Game.isReadyForAppStore is set, and restores purchases while the stored First Boot flag is 0.
 * Once per process it shows the session start interstitial and counts a boot toward the rate
 * prompt. It then opens the map or the store if that was requested. Its buttons lead to player
 * select, the store, the settings panel, audio toggles and links. They also include an unlock path
 * that sets every purchase flag locally without billing and refreshes the same screens that a real
 * purchase does.
 */
using UnityEngine;

public class MainMenuScreenScript : MonoBehaviour
{
	public static MainMenuScreenScript instance;
	
	[SerializeField] public bool isSettingWidgetHidden = true;
	public GameObject resetContainer;
	public TweenWidth settingMiniPanelTween;
	

	public enum CameraPosition
	{
		None = 0,
		MainScreen = 1,
		ShopScreen = 2,
		Map = 3
	}
	
	/// <summary>
	/// Static, so code outside this scene can ask the menu to open on the map or the store;
	/// CheckForCameraPosition consumes the request and resets it to MainScreen.
	/// </summary>
	public static CameraPosition mainMenuCameraPosition = CameraPosition.MainScreen;
	static bool isStarting = true;
	/// <summary>
	/// Static flags keep their values when the menu scene reloads, so this block runs once per
	/// process.
	/// </summary>
	static bool firstLaunch = true;
	
	public static bool shouldShowInvitationPopup;
	public static bool shouldShowCongratulationPopup;

	public GameObject[] storeButtons;
	
	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		if(Game.isReadyForAppStore)
		{
			// A zero scale hides the container while leaving it active.
			resetContainer.transform.localScale = Vector3.zero;
		}
		
		if(isStarting)
		{
			isStarting = false;
		}

		//Restore purchases to validate receipts
		if(EncPlayerPrefs.GetInt("First Boot", 0) == 0)
		{
			// The flag is set and saved right after the restore, so later Starts skip it.
			Unibiller.restoreTransactions();
			EncPlayerPrefs.SetInt("First Boot", 1);
			EncPlayerPrefs.Save();
		}
			
		if(firstLaunch)
		{
			if(TTCommon.Instance != null)
			{
				TTCommon.Instance.ShowInterstitial(TTCommon.kSessionStartKey);
			}
			// Each process adds one boot to the rate prompt count.
			RateItHandler.instance.RateUsBootupCount();
			
			firstLaunch = false;
		}
		
		CheckForCameraPosition();
		CheckForStoreButtons();
	}

	internal void CheckForStoreButtons()
	{
		// Store buttons are only hidden here and never shown again; hiding them needs every pack
		// to be owned.
		if(Game.isEverythingAvailable())
		{
			for(int i=0;i<storeButtons.Length;i++)
			{
				storeButtons[i].SetActive(false);
			}
		}
	}

	internal void CheckForCameraPosition()
	{
		if(mainMenuCameraPosition == CameraPosition.Map)
		{
			ScreenHandler.instance.mainMenuPanel.SetActive(false);
			// The menu panel is turned off first, so only the map is left showing.
			ScreenHandler.instance.ShowStageSelectionScreen();
			
			mainMenuCameraPosition = CameraPosition.MainScreen;
		}
		else if(mainMenuCameraPosition == CameraPosition.ShopScreen)
		{
			ScreenHandler.instance.ShowStorePopup();
			mainMenuCameraPosition = CameraPosition.MainScreen;
		}
	}
	
	public void PlayButtonPressed()
	{
		SoundFxManager.instance.buttonTapSound.Play();
		
		// An open settings panel is snapped closed before the menu hides, so it is collapsed when
		// the menu comes back.
		if(!isSettingWidgetHidden)
		{
			settingMiniPanelTween.ResetToBeginning();
			isSettingWidgetHidden = true;
		}
		
		this.gameObject.SetActive(false);
		
		ScreenHandler.instance.ShowPlayerSelectScreen();
	}
	
	public void StoreButtonPressed()
	{
		SoundFxManager.instance.buttonTapSound.Play();
		ScreenHandler.instance.ShowStorePopup();
	}
	
	public void SettingsButtonPressed()
	{
		SoundFxManager.instance.buttonTapSound.Play();
		if(!isSettingWidgetHidden)
		{
			settingMiniPanelTween.PlayReverse();
		}
		else
		{	
			settingMiniPanelTween.PlayForward();
		}
		// The flag is flipped after the tween direction is chosen from its old value.
		isSettingWidgetHidden = !isSettingWidgetHidden;
	}
	
	public void MusicButtonClicked()
	{
		SoundFxManager.instance.buttonTapSound.Play();
		AudioSettingsNGUI.instance.MusicONOFFButtonClicked();
	}
	
	public void SoundButtonClicked()
	{
		SoundFxManager.instance.buttonTapSound.Play();
		AudioSettingsNGUI.instance.SoundONOFFButtonClicked();	
	}
	
	public void RateButtonClicked()
	{
		SoundFxManager.instance.buttonTapSound.Play();
		Application.OpenURL(GameVariables.storeURL);
	}
	
	public void ResetButtonClicked()
	{
		SoundFxManager.instance.buttonTapSound.Play();
		Game.Reset();
		// Reloading the scene rebuilds every screen from the reset game state.
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public void ForParentsClicked()
	{
		TTCommon.LogEvent("For_Parents", false, 
			new string[]{"Clicked_From_Scene", "Cover_Page"});
					
		SoundFxManager.instance.buttonTapSound.Play();
		Application.OpenURL("http://www.tabtale.example/privacy_policy.html");
	}
	
	public void SelterexRayClicked()
	{
		TTCommon.LogEvent("More_Apps", false, 
			new string[]{"Clicked_From_Scene", "Cover_Page"});
					
		SoundFxManager.instance.buttonTapSound.Play();
		GlobalObject.instance.MoreGames();
	}
	
	public void TestModeButtonClicked()
	{
		Game.isReadyForAppStore = !Game.isReadyForAppStore;
		// The reload makes Start re-run its isReadyForAppStore check with the toggled value.
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public void UnlockAllIAPButtonClicked()
	{
		// Sets the same flags that GlobalObject's purchase handler sets for the everything item,
		// then runs the same refresh sequence and saves.
		Game.isPlayerPurchased = 1;
		Game.isMovesPurchased = 1;
		Game.isEndlessPurchased = 1;
		Game.isEverythingUnlocked = 1;
		Game.adsIAPDone = 1;
		
		TTCommon.Instance.HideBannerAds();
		
		for(int i=0;i<Game.totalNumberOfPlayers;i++)
		{
			Game.isplayerUnlocked[i]=1;
		}
		
		if(Game.isEverythingAvailable())
		{
			Game.isEverythingUnlocked=1;
		}
		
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
		
		if(instance)
		{
			instance.CheckForStoreButtons();
		}
		
		if(SelectProgramScreen.instance)
		{
			SelectProgramScreen.instance.RefreshScreen();
		}
		
		Game.SaveGameSettings();
	}
}
