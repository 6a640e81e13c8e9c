/*
 * Handles in-game menu actions. It opens the pause popup unless the act has ended or a restart is
 * pending. Restart and main menu load their scenes after a 0.5-second delay.
 */
using UnityEngine;

public class GameUIController : MonoBehaviour
{
	public static GameUIController instance;
	public GameObject pauseScreenPopup;	
	internal bool isGoingToMainMenu;
	internal bool isRestartPending;
	
	internal float previousTimeScale=1.0f;
	
	void Awake() 
	{
		instance = this;	
	}
	
	void Start()
	{				
	}
				
	internal void PauseButtonClicked()
    {
		if(Game.gameState == Game.GameState.Finish || Game.gameState == Game.GameState.GameOver)
			return;
		
		// isRestartPending is set by TutorialButtonScript while a tutorial-off restart is waiting.
		// The scene reload resets it.
		if(isRestartPending) return;

        Instantiate(pauseScreenPopup,Vector3.zero,Quaternion.identity);
	}
	
	internal void RestartButtonClicked()
	{		
		// The call goes by string name, so renaming RestartClicked breaks it without any compile
		// error.
		Invoke ("RestartClicked",0.5f);
	}
	
	internal void RestartClicked()
	{
		Application.LoadLevel(Application.loadedLevel);
	}

	internal void MainMenuButtonClicked()
	{		
		Invoke ("MainMenuClicked",0.5f);
	}
				
	void MainMenuClicked()
	{		
		Application.LoadLevel("Main Menu");
	}	
					
	internal void StoreClicked()
	{	
		// The camera target is set before the scene loads, so the main menu opens on the shop.
		MainMenuScreenScript.mainMenuCameraPosition = MainMenuScreenScript.CameraPosition.ShopScreen;
		MainMenuButtonClicked();
	}
}
