/*
 * Scales itself in with its own TweenScale on start and destroys its GameObject on close, so each
 * showing needs a new instance.
 */
using UnityEngine;

public class GameEndCongratulationScreen : MonoBehaviour 
{
	TweenScale tweenScaleComponent;
	
	void Start() 
	{
		tweenScaleComponent = this.gameObject.GetComponent<TweenScale>();
		tweenScaleComponent.PlayForward();
		SoundFxManager.instance.whosSound.Play();
	} 
	
	public void CloseButtonClicked()
	{
		SoundFxManager.instance.buttonSound1.Play();
		Destroy(gameObject);		
	}
}
