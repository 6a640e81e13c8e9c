/*
 * When this object's TweenScale finishes, Update starts moving the progress bar toward full, one
 * whole bar per second.
 */
using UnityEngine;

public class StarsActivator : MonoBehaviour 
{
	public GameObject[] stars;
	public UILabel scoreLabel;

	public UIProgressBar starBar;
	public bool animateProgressBar;
	
	void Start ()
	{
		starBar = gameObject.GetComponent<UIProgressBar>();
		// The callback is registered in Start, so only tweens that finish after Start set the
		// flag.
		EventDelegate.Add(gameObject.GetComponent<TweenScale>().onFinished,ActivateProgressBarAnimation);
	}
	
	internal void EnableStar()
	{
		gameObject.SetActive(true);
		Debug.Log("Enavle star");
	}

	void ActivateProgressBarAnimation()
	{
		animateProgressBar = true;
	}
	
	void OnFinishedProgressAnimation()
	{
		animateProgressBar = false;
	}
	void Update ()
	{
		if(animateProgressBar)
		{
			// MoveTowards never overshoots 1. It uses scaled time, so a time scale of 0 holds the
			// bar still.
			starBar.value = Mathf.MoveTowards(starBar.value,1f,Time.deltaTime*1f);
		}
	}
}
