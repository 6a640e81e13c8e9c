/*
 * Holds the gameplay HUD and the end-of-act and pause panels. Each Show method activates its
 * panel, scales it in from zero over 1 second and plays a sound. Other scripts call them by string
 * name through Invoke, so renaming them breaks those callers without any compile error. Update
 * maps the back key onto these panels.
 */
using UnityEngine;

public class GameplayUIController : MonoBehaviour 
{
	public static GameplayUIController instance;
	
	public GameObject gameplayHUD;

    public GameObject watchVideoPanel;
    public GameObject finalResultPanel;
	public GameObject movesIAPPanel;
	public GameObject pauseScreenPanel;

	void Awake () 
	{
		instance = this;	
	}
		
	internal void ShowFinalResultScreen()
    {
		finalResultPanel.SetActive(true);
		iTween.ScaleFrom(finalResultPanel,Vector3.zero,1.0f);
		SoundFxManager.instance.whosSound.Play();
	}

    internal void ShowWatchVideoPopup()
    {
        watchVideoPanel.SetActive(true);
        iTween.ScaleFrom(watchVideoPanel, Vector3.zero, 1.0f);
        SoundFxManager.instance.whosSound.Play();
    }

    internal void ShowPurchaseMovesScreen()
    {
		// Game state is set to Pause only if the game is Playing. When opened after the act, state
		// stays Finish, and UnlockMovesPopup.CloseButtonClicked uses that to decide between
		// resuming and going to the menu.
		if(Game.gameState == Game.GameState.Playing)
			Game.gameState = Game.GameState.Pause;

		movesIAPPanel.SetActive(true);
		iTween.ScaleFrom(movesIAPPanel,Vector3.zero,1.0f);
		SoundFxManager.instance.whosSound.Play();
	}	

	internal void EnablePauseScreen()
	{
		pauseScreenPanel.SetActive(true);
		PauseScreenScript.instance.PlayForwardTween();
		SoundFxManager.instance.whosSound.Play();
	}

    /// <summary>
    /// Back key: after the act ends it skips the video offer; otherwise a time scale of 1 with no
    /// moves offer open means nothing is paused, so it opens pause, and else it closes whichever of
    /// pause or the moves offer is showing.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // The back key does nothing while the HUD is hidden.
            if (gameplayHUD.activeSelf == true)
            {
                if (Game.gameState == Game.GameState.Finish)
                {
                    // instance is null unless the video offer exists, so at Finish with no offer
                    // the key is ignored.
                    if(WatchVideoScreen.instance)
                    {
                        WatchVideoScreen.instance.OnBackButtonClicked();
                    }
                }
                else
                {
                    // PauseScreenScript sets the time scale to 0 while it is enabled, so a value
                    // of 1 means the pause panel is closed.
                    if (Time.timeScale == 1.0f && movesIAPPanel.activeSelf == false)
                    {
                        EnablePauseScreen();
                    }
                    else
                    {
                        if (movesIAPPanel.activeSelf == false)
                        {
                            PauseScreenScript.instance.OnBackButtonClicked();
                        }
                        else
                        {
                            UnlockMovesPopup.instance.CloseButtonClicked();
                        }
                    }
                }
            }
        }
    }
}
