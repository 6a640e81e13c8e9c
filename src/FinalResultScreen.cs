/*
 * Shows the end-of-act result. With at least one star it plays the particle systems, fireworks and
 * a random pass message. Otherwise it plays the fail sound and shows a random fail message. In
 * both cases it then starts the star reveal coroutine on FinalScreenStars. The buttons reload the
 * act with an analytics event, go home through BalletGameController.ShowPopups, load the Scoring
 * scene, or just close the panel.
 */
using UnityEngine;

public class FinalResultScreen : MonoBehaviour 
{
	public static FinalResultScreen instance;
	public UILabel messageText;

	[SerializeField]
	private ParticleSystem[] particleSystems;
	void Awake()
	{
		// The first instance is kept. OnDestroy clears it so the panel in a reloaded scene can
		// register.
		if (instance == null)
			instance = this;
	}
	
	void Start()
	{
		if(BalletScoreManager.instance.starsEarned >=1)
		{	
			for (int i =0 ; i < particleSystems.Length; i++)
			{
				particleSystems[i].Play();
			}
			SoundFxManager.instance.fireworks.Play();	
			SoundFxManager.instance.levelClearSound.Play();
            // The int overload of Random.Range leaves out its upper bound, so any message index
            // can be chosen. The array must not be empty.
            messageText.text = GameVariables.actPassMessages[Random.Range (0, GameVariables.actPassMessages.Length)];
        }
		else
        {
			SoundFxManager.instance.lessThanOneStarSound.Play();
            messageText.text = GameVariables.actFailMessages[Random.Range (0, GameVariables.actFailMessages.Length)];
    }
        AnimateStars();
	}
	
	void OnDestroy()
	{
		instance = null;
	}

	internal void AnimateStars()
	{
		// The coroutine runs on this component, so deactivating this object, as HomeButtonClicked
		// does, stops the star reveal.
		StartCoroutine(FinalScreenStars.instance.AnimateStars(BalletScoreManager.instance.starsEarned));		
	}

	public void RestartButtonClicked()
    {
        string currentGameplayLabel = string.Empty;
        // Theme indexes 0 to 8 map to the labels below. Any other index is logged as "France".
        if (Game.currentThemeIndex == 0)
        {
            currentGameplayLabel = "Practice";
        }
        else if (Game.currentThemeIndex == 1)
        {
            currentGameplayLabel = "USA";
        }
        else if (Game.currentThemeIndex == 2)
        {
            currentGameplayLabel = "Brazil";
        }
        else if (Game.currentThemeIndex == 3)
        {
            currentGameplayLabel = "South Africa";
        }
        else if (Game.currentThemeIndex == 4)
        {
            currentGameplayLabel = "Australia";
        }
        else if (Game.currentThemeIndex == 5)
        {
            currentGameplayLabel = "Japan";
        }
        else if (Game.currentThemeIndex == 6)
        {
            currentGameplayLabel = "France";
        }
        else if (Game.currentThemeIndex == 7)
        {
            currentGameplayLabel = "Russia";
        }
        else if (Game.currentThemeIndex == 8)
        {
            currentGameplayLabel = "BonusStage";
        }
        else
        {
            currentGameplayLabel = "France";
        }
        // Example event name: "USA_Replay".
        TTCommon.LogEvent(currentGameplayLabel + "_Replay", false, new string[] { "Clicks", "" });
        SoundFxManager.instance.buttonSound1.Play();			
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public void HomeButtonClicked()
	{
		SoundFxManager.instance.fireworks.Stop();			
		SoundFxManager.instance.buttonSound1.Play();
		// ShowPopups saves progress, then either opens the moves offer or loads the main menu.
		BalletGameController.instance.ShowPopups();
		gameObject.SetActive(false);
	}
	
	public void Continue()
    {
		Application.LoadLevel("Scoring");
		SoundFxManager.instance.buttonTapSound.Play();
	}

    public void OnBackButtonClicked()
    {
        gameObject.SetActive(false);
        SoundFxManager.instance.buttonTapSound.Play();
    }
}
