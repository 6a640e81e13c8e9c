/*
 * Toggles tutorial mode and shows which indicator is on. Turning it off marks the tutorial as
 * played, shows an alert and restarts the act after a short delay. Turning it on restarts at once.
 * Both paths save the settings.
 */
using UnityEngine;

public class TutorialButtonScript : MonoBehaviour {
	public static TutorialButtonScript instance;
	public GameObject tutorialOnIndicator1;
	public GameObject tutorialOffIndicator1;
	void Awake()
	{
		instance = this;
	}
	// Use this for initialization
	void Start () 
	{
		// The indicators are set from Game.isTutorialOn 0.1 seconds after Start, not during it.
		Invoke("ShowTutorialStatus",0.1f);
	}
	
	void ShowTutorialStatus()
	{
		if(Game.isTutorialOn)
		{
			tutorialOnIndicator1.gameObject.SetActive(true);
			tutorialOffIndicator1.gameObject.SetActive(false);
		}
		else
		{
			tutorialOnIndicator1.gameObject.SetActive(false);
			tutorialOffIndicator1.gameObject.SetActive(true);
		}
	}
	
	internal void TutorialButtonClicked()
	{
		//Check tutorial status
		Game.isTutorialOn = !Game.isTutorialOn;
		// After the toggle, false means tutorial mode was just turned off.
		if(!Game.isTutorialOn)
		{
			Game.isTutorialPlayed = 1;
			Game.SaveGameSettings();
			
			// isRestartPending blocks the pause button until the pending restart reloads the scene.
			GameUIController.instance.isRestartPending = true;
			// Invoke uses scaled time. If the time scale is left at 0 from pausing, the Restart
			// below would never fire.
			Time.timeScale = 1f;
			NativeAlertManager.instance.ShowAlertWindowWithButton("Tutorial Mode Off","Tutorial mode will now turn off. Tap the \"Tutorial\" button in the upper right if you want to turn tutorial mode back on.","OK");
		
			// The restart arrives 0.1 seconds from now, plus the 0.5-second delay inside
			// RestartButtonClicked.
			Invoke ("Restart",0.1f);
			
		}
		
		else
		{
			GameUIController.instance.RestartButtonClicked();
		}
			
		Game.SaveGameSettings();
	}
	
	void Restart()
	{
        GameUIController.instance.RestartButtonClicked();
	}
	
}
