/*
 * Controls the bonus stage lock on the map by showing either the play button or a countdown to
 * Game.futureDate. StartBonusStageTimer picks the state: unlocked when everything is owned, the
 * saved flag is set or the deadline has passed; otherwise it runs BonusTimer once a second until
 * time is up. Each unlock it makes is written to Game.bonusStageUnlocked and saved. One instance
 * survives scene loads and is reached through the static field; while enabled it also reacts to
 * completed purchases.
 */
using UnityEngine;
using System;

public class BonusStageLock : MonoBehaviour
{
	[SerializeField]
	GameObject		    timerObject;
	[SerializeField]
	UILabel              timeLabel;

	[SerializeField]
	GameObject		    playButton;

	[SerializeField] ParticleSystem[] particleSystems;

	/// <summary>
	/// Time left on the countdown, set from Game.futureDate and reduced by one second on each
	/// BonusTimer call.
	/// </summary>
	TimeSpan	        duration;

	public static BonusStageLock instance;
    public BonusStageLock ()
    {

    }
    void OnEnable ()
    {
        Unibiller.onPurchaseCompleteEvent += HandleonPurchaseCompleteEvent;
    }
    void OnDisable ()
    {
        Unibiller.onPurchaseCompleteEvent -= HandleonPurchaseCompleteEvent;
    }

    /// <summary>
    /// Runs on every completed purchase while enabled; once everything is available, the play
    /// button replaces the timer, and the saved unlock flag is left as it is.
    /// </summary>
    void HandleonPurchaseCompleteEvent(PurchaseEvent obj)
    {
        if (Game.isEverythingAvailable ()) {
            playButton.SetActive (true);
            timerObject.SetActive (false);
            return;
        }
    }
	void Awake ()
	{
		// The object outlives scene loads. A copy from a later load of its scene destroys itself,
		// so the first stays the instance.
		DontDestroyOnLoad (gameObject);
		if (instance == null) {
			instance = this;
		} else {
			Destroy (gameObject);
		}
	}

	/// <summary>
	/// Shows the play button and starts every particle system but does not touch
	/// Game.bonusStageUnlocked, so callers handle saving.
	/// </summary>
	public void UnlockStage ()
	{
		playButton.SetActive (true);
		timerObject.SetActive (false);
		for (int i = 0; i < particleSystems.Length; i++) {
			particleSystems[i].Play ();
		}
	}

    public void StartBonusStageTimer ()
    {
      

        // Stops any countdown already running, so calling this again, as on app resume, never
        // leaves two timers ticking.
        CancelInvoke ("BonusTimer");

        if(Game.isEverythingAvailable())
        {
            playButton.SetActive (true);
            timerObject.SetActive (false);
            return;
        }

        if(Game.bonusStageUnlocked == 1)
        {
            UnlockStage ();
            return;
        }

        DateTime timeNow = DateTime.Now;
        // Deadline already passed, so the unlock is stored at once and no timer starts.
        if (timeNow > Game.futureDate) // TIME has passed ! play it.
		{
			for (int i = 0; i < particleSystems.Length; i++) {
				particleSystems[i].Play ();
			}
            Game.bonusStageUnlocked = 1;
            Game.SaveGameSettings ();

			playButton.SetActive (true);
			timerObject.SetActive (false);
			return;
		}

		for (int i = 0; i < particleSystems.Length; i++) {
			particleSystems[i].Stop ();
		}
		// Taken from a fresh DateTime.Now, so each call recomputes the remaining time from the
		// saved deadline.
		duration = Game.futureDate - DateTime.Now;

		playButton.SetActive (false);
		timerObject.SetActive (true);
		// The first tick runs at once, then one runs every second.
		InvokeRepeating ("BonusTimer", 0, 1);
	}

	void BonusTimer ()
	{
		// With 1 h 5 min 3 s left, the first tick shows 01:05:02.
		duration = duration.Subtract (TimeSpan.FromSeconds (1));

        timeLabel.text = string.Format ("{0:D2}:{1:D2}:{2:D2}",
                                   duration.Hours,
                                   duration.Minutes,
                                   duration.Seconds);


        // The tick that reaches zero or below saves the unlock, needs StageSelectScreen.instance
        // to exist, and stops the repeating call.
        if (duration <= TimeSpan.Zero) // time done, show Bonus Level.
		{
            Game.bonusStageUnlocked = 1;
            Game.SaveGameSettings ();
			StageSelectScreen.instance.background.SetActive (true);
			playButton.SetActive (true);
			timerObject.SetActive (false);

			for (int i = 0; i < particleSystems.Length; i++) {
				particleSystems[i].Play ();
			}
			CancelInvoke ("BonusTimer");
		}
	}
	void OnDestroy ()
	{
		if (instance == this) {
			instance = null;
		}
	}
}
