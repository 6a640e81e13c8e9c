/*
 * Runs the act's countdown clock. timeLeft starts at the play duration in seconds. Once started,
 * UpdateTime runs once per second, shows mm:ss, plays warning effects in the last ten seconds and
 * calls BalletGameController.OnTimeOver at zero. Ticks that arrive outside the Playing state are
 * skipped without counting down.
 */
using UnityEngine;

public class BalletTimeManager : MonoBehaviour
{
	public static BalletTimeManager instance;
	public UILabel timeLabel;
	internal int timeLeft;
	internal bool isUpdating;
	
	void Awake()
	{
		instance = this;
		timeLeft = GameVariables.gamePlayDuration;
	}
	
	// Use this for initialization
	void Start ()
	{				        
		timeLabel.color = Color.white ;		
		
		// timeLeft / 60 is integer division. Example: 75 shows "01" and "15".
		string min = Mathf.Floor(timeLeft/60).ToString("00");
		string sec = Mathf.Floor(timeLeft%60).ToString("00");
		timeLabel.text = min +":" + sec;
    }
    
	internal void StartUpdatingTime()
	{
        if (!Game.isTutorialOn && !Game.isEndlessMode)
        {
            // Cancelling first keeps repeated calls, such as after a rewarded video, from stacking
            // two one-second timers.
            CancelInvoke("UpdateTime");
            InvokeRepeating("UpdateTime", 1f, 1f);
            // Start is called again to reset the label to white and show the current timeLeft.
            Start();
            isUpdating = true;
        }
        else
        {
            // In tutorial or endless mode the clock never runs, so OnTimeOver is never reached
            // from here.
            StopUpdatingTime();
        }
    }
    
    internal void StartUpdatingTimeInTutorial()
    {
        CancelInvoke("UpdateTime");
        InvokeRepeating("UpdateTime", 1f, 1f);
        Start();
        isUpdating = true;
    }
	
	internal void StopUpdatingTime()
	{
		isUpdating = false;
		CancelInvoke("UpdateTime");
	}
	
	void UpdateTime()
	{
		// While paused, the repeating invoke keeps firing but the time does not go down.
		if(Game.gameState != Game.GameState.Playing)
			return;
		
		timeLeft--;
				
		if(timeLeft <= 0)
		{
			CancelInvoke("UpdateTime");
			// The value is clamped so the mm:ss below shows 00:00. The repeat is cancelled first,
			// so OnTimeOver is called once.
			timeLeft = 0;
			timeLabel.text = "00:"+timeLeft;
			
			BalletGameController.instance.OnTimeOver();
		}
		
		string min = Mathf.Floor(timeLeft/60).ToString("00");
		string sec = Mathf.Floor(timeLeft%60).ToString("00");
		
		timeLabel.text =min +":" + sec;
		
		//Play countdown sounds
		if(timeLeft == 10)
		{
			timeLabel.color = Color.red;
			SoundFxManager.instance.warningBellSound.Play();	
			
			iTween.PunchScale(timeLabel.gameObject,new Vector3(0.2f,0.2f,0.2f),0.5f);
		}
		
		else if(timeLeft == 5)
		{
			SoundFxManager.instance.warningBellSound.Play();
			iTween.PunchScale(timeLabel.gameObject,new Vector3(0.2f,0.2f,0.2f),0.5f);
		}
		
		else if(timeLeft<10)
		{			
			SoundFxManager.instance.clockTickSound.Play();
						
			iTween.PunchScale(timeLabel.gameObject,new Vector3(0.1f,0.1f,0.1f),0.5f);
		}
	}
}
