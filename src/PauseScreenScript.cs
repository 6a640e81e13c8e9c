/*
 * Runs the pause panel. Enabling it freezes time and disabling it restores time. Its buttons
 * restart the act, go to the map, or resume, and each path sets the time scale back to 1 before
 * leaving.
 */
using UnityEngine;

public class PauseScreenScript : MonoBehaviour 
{
	public static PauseScreenScript instance;
	public TweenScale pauseTweenScale;
	void Awake()
	{
		instance = this;
		pauseTweenScale = gameObject.GetComponent<TweenScale>();
	}
	
	void OnEnable ()
    {
		// The instance is assigned again on every enable, so it points at whichever pause panel is
		// showing.
		instance = this;
		Time.timeScale = 0f;
	}
	
	void OnDisable ()
    {
		Time.timeScale = 1f;
	}
	
	public void RestartButtonClicked()
    {
		// The time scale is global and survives scene loads. If it were not set back to 1, the
		// reloaded act would start frozen.
		Time.timeScale = 1f;
		Application.LoadLevel(Application.loadedLevel);
		SoundFxManager.instance.buttonSound1.Play();
	}

    public void MainMenuButtonClicked()
    {
        // Quitting the bonus stage re-locks it, the same way BalletGameController does when the
        // stage starts.
        if (Game.currentThemeIndex == 8)
        {
            Game.bonusStageUnlocked = 0;
            Game.SetBonusStageFutureDate();

            Game.SaveGameSettings();
        }

        Time.timeScale = 1f;

        if (TTCommon.Instance != null && Game.adsIAPDone == 0)
        {
            TTCommon.Instance.ShowInterstitial(TTCommon.kInterstitialKey);
        }

        MainMenuScreenScript.mainMenuCameraPosition = MainMenuScreenScript.CameraPosition.Map;
        
        Application.LoadLevel("Main Menu");
        SoundFxManager.instance.buttonSound1.Play();
    }
	
	public void OnBackButtonClicked()
    {
		Time.timeScale = 1;
		gameObject.SetActive(false);
		// The tween is rewound so the next PlayForward scales the panel in from the start.
		pauseTweenScale.ResetToBeginning();		
		SoundFxManager.instance.buttonSound1.Play();
	}

	internal void PlayForwardTween()
	{
		pauseTweenScale.PlayForward();
	}
}
