using UnityEngine;

public class AndroidBackPressHandler : MonoBehaviour
{
	bool isQuitAlertShown;

	public AndroidBackPressHandler()
	{
		
	}
	
	
	void Awake()
	{
		EtceteraAndroidManager.alertButtonClickedEvent+=OnAlertButtonClicked;
		
	}
	
	void OnDestroy()
	{
		EtceteraAndroidManager.alertButtonClickedEvent -= OnAlertButtonClicked;
	}
	
	void Start()
	{
	
	}

	
	// Update is called once per frame
	void Update()
	{
		
		// The checks run in priority order: an open rate popup first, then the topmost screen,
		// with the quit prompt only on the main menu.
		if(Input.GetKeyDown(KeyCode.Escape))
		{	
			if(RatePopupScript.instance!=null &&  RatePopupScript.instance.gameObject.activeSelf)
			{
				RatePopupScript.instance.LaterButtonClicked();
			}
			else if(ScreenHandler.instance.invitationScreenScript.gameObject.activeSelf)
			{
				InvitationSelectScreen.instance.OnBackButtonClicked();
			}
			else if(ScreenHandler.instance.programSelectScreen.gameObject.activeSelf)
			{
				SelectProgramScreen.instance.BackButtonClicked();
			}
			else if(ScreenHandler.instance.storeScreenScript.gameObject.activeSelf)
			{
				StoreScreenScript.instance.OnBackButtonClicked();
			}
			else if(ScreenHandler.instance.characterSelectPanel.activeSelf)
			{
				PlayerSelectScreen.instance.OnBackButtonPressed();
			}
			else if(ScreenHandler.instance.stageSelectScreen.activeSelf)
			{
				StageSelectScreen.instance.OnBackButtonPressed();
			}
			else if(ScreenHandler.instance.mainMenuPanel.activeSelf)
			{
				// The button labelled Yes is the one that quits, matched by text in
				// OnAlertButtonClicked while this prompt is the open alert.
				isQuitAlertShown = true;
				EtceteraAndroid.showAlert("Quit Game","Are you sure ?","No","Yes");
			}
		}
	}
	
	/// <summary>
	/// This handler receives every Etcetera alert, including ones shown by NativeAlertManager, so
	/// Yes quits the game only when it answers the quit prompt.
	/// </summary>
	void OnAlertButtonClicked(string buttonString)
	{
		Debug.Log("I'm in here");
		if(isQuitAlertShown && buttonString=="Yes")
		{
			Debug.Log("Closing game.");
			Application.Quit();
		}
		isQuitAlertShown = false;
	} 
	
	internal void QuitGame()
	{
		Application.Quit();
		print("Quit game");
	}
}
