/*
 * Rate-us popup. It scales in on start and toggles a don't-show-again check mark. On Later or Rate
 * it logs an event and destroys itself. Rate always opts out of future prompts; Later opts out
 * only when the check mark is showing.
 */
using UnityEngine;

public class RatePopupScript : MonoBehaviour 
{
	TweenScale tweenScaleComponent;
	
	public GameObject checkSign;
	
	public static RatePopupScript instance;
	
	public RatePopupScript()
	{
	}
	
	void Awake()
	{
		if(instance==null)
		{
			instance = this;
		}
	}
	
	void OnDestroy()
	{
		// Clearing the instance lets the Android back handler see that no rate popup is open once
		// this one is destroyed.
		instance = null;
	}
	
	void Start() 
	{
		TTCommon.LogEvent("Rate_Us_Popup_Opened", false, new string[]{"Opened", ""});
		tweenScaleComponent = this.gameObject.GetComponent<TweenScale>();
		tweenScaleComponent.PlayForward();
		SoundFxManager.instance.whosSound.Play();
	}
	
	public void DontShowMeAgainClicked()
	{
		TTCommon.LogEvent("Rate_Us_Do_Not_Show_Again_Button_Click", false, new string[]{"Clicked", ""});
		SoundFxManager.instance.buttonSound1.Play();
		// The check mark's active state is the only record of the choice, and it is read when
		// Later is pressed.
		checkSign.SetActive(!checkSign.activeSelf);
		
	}
	
	public void LaterButtonClicked()
	{
		TTCommon.LogEvent("Rate_Us_Later_Button_Click", false, new string[]{"Clicked", ""});
		SoundFxManager.instance.buttonSound1.Play();
		if(checkSign.activeSelf)
			RateItHandler.NeverShowPopupClicked();
		
		Destroy(gameObject);
	}
	
	public void RateButtonClicked()
	{
		TTCommon.LogEvent("Rate_Us_Now_Button_Click", false, new string[]{"Clicked", ""});
		SoundFxManager.instance.buttonSound1.Play();
	  	RateItHandler.NeverShowPopupClicked();
		Application.OpenURL(GameVariables.storeURL);
		Destroy(gameObject);
	}
}
