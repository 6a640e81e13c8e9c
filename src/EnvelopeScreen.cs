/*
 * Shows the envelope popup over the stage map, and logs the unlocked stage count and the stored
 * play time in minutes when it wakes. Clicking the envelope punches the letter and flips the
 * pivot. After the 0.6 s tween it hides itself and clicks the stage button at index
 * Game.noOfStagesUnlocked. Back only hides it and turns the fireworks camera back on.
 */
using UnityEngine;
using System;

public class EnvelopeScreen : MonoBehaviour 
{
	public static EnvelopeScreen instance;
	public GameObject letterObject;
	public GameObject pivot;
	
	const float tweenTime = 0.6f;
	
	void Awake()
	{
		if (instance == null)
		{
		    instance = this;
		}
		
		// Submit game level reached
		TTCommon.LogEvent("Stage_Reached_" + Game.noOfStagesUnlocked, false, 
			new string[]{"Game_Duration", Convert.ToInt32(PlayerPrefs.GetFloat(RealTime.totalRealTimeKey, RealTime.time) / 60).ToString()});
	}

	void OnDestroy()	
	{
		instance = null;
	}
	
	void Start() 
	{
		SoundFxManager.instance.envelopeShownSound.Play();
	}
	
	internal void BringItForward()
	{
		StageSelectScreen.instance.fireworksCamera.gameObject.SetActive(false);
		SoundFxManager.instance.whosSound.Play();
		gameObject.SetActive(true);
	}
	
	public void OnBackButtonClicked()
	{
		StageSelectScreen.instance.fireworksCamera.gameObject.SetActive(true);
		SoundFxManager.instance.buttonSound1.Play();
		gameObject.SetActive(false);
	}
	
	public void OnEnvelopeClicked()
	{
		SoundFxManager.instance.envelopeClickedSound.Play();
		iTween.PunchScale( letterObject , new Vector3(0.2f, 0.2f, 0.2f), 1f);
		// A y scale of -1 mirrors the pivot vertically over tweenTime.
		iTween.ScaleTo( pivot, new Vector3(1,-1,1), tweenTime);
		
		// The delay matches tweenTime, so the screen is hidden only after the flip has played.
		Invoke("ShowInvitationScreen" , tweenTime);
	}
	
	void ShowInvitationScreen()
	{
		this.gameObject.SetActive(false);
		StageSelectScreen.instance.stageButtons[Game.noOfStagesUnlocked].OnButtonClicked();
	}
}
