/*
 * Handles the bonus stage popup's two buttons. Closing restores the fireworks camera and can chain
 * to the envelope popup. Playing sets theme index 8 and opens program select.
 */
using UnityEngine;

public class BonusStagePopupScript : MonoBehaviour
{

	[SerializeField] TweenScale tweenScaleComponent;
	
	public void ClosedButtonClicked()
	{
		SoundFxManager.instance.buttonSound1.Play();
		
		gameObject.SetActive(false);
		StageSelectScreen.instance.fireworksCamera.gameObject.SetActive(true);
		
		if(MainMenuScreenScript.shouldShowInvitationPopup)
		{
			StageSelectScreen.DisplayEnvelopePopup();
		}
	}
	
	public void PlayBonusStage()
	{
		SoundFxManager.instance.buttonTapSound.Play ();
		TTCommon.LogEvent("Map", false, new string[]{"Clicks", "BonusStage"});
		
		Game.currentThemeIndex = 8;
		gameObject.SetActive(false);
		ScreenHandler.instance.ShowProgramSelectPopup();
	}
}
