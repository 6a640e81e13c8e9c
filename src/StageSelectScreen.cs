/*
 * Runs the stage map and decides how the bonus stage is revealed. Start rebuilds the bonus state
 * from saved Game flags and starts either BonusStageLock's countdown or a staged reveal. It also
 * picks the popup to show. The flags bonusStageUnlocked, unlockBonusStageFirstTime and
 * delayBonusStageInvitation are shared with BonusStageLock and saved through
 * Game.SaveGameSettings. While enabled it reacts to completed purchases and plays an idle
 * thought-bubble animation every 20 seconds; other screens reach its fireworks camera and
 * background through the static instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StageSelectScreen : MonoBehaviour
{
	public static StageSelectScreen instance;
	public StageButtonItem[] stageButtons;

    [SerializeField]
    GameObject ThoughtBubble;
    [SerializeField]
    GameObject[] stageBuildings;
    [SerializeField]
    GameObject[] characters;
    [SerializeField]
    GameObject[] titles;

    [SerializeField]
    GameObject      BonusStagePopup;
	public GameObject background;
	public GameObject backgroundInactive;
	public Camera fireworksCamera;

    public GameObject Invitation;
    public GameObject Envelope;
    public GameObject SelectProgram;
    public GameObject Store;

    Vector3 beginningPosition = new Vector3 (990f, 260f, 0f);
    Vector3 endPosition = new Vector3 (410f, 260f, 0f);

    void Awake ()
	{
		if (instance == null) {
			instance = this;
		}
	}

    void Start()
    {
		background.SetActive (false);
		fireworksCamera.gameObject.SetActive (true);

        if (Game.startBonusStage == 1 || Game.isEverythingAvailable ()) {
            // The saved flag is cleared and rebuilt; after the first time, StartBonusStageTimer
            // sets it back to 1 only if Game.futureDate has passed.
            Game.bonusStageUnlocked = 0;
            //First time only
            if (Game.unlockBonusStageFirstTime == 0) {
                // On the first reveal the stage unlocks at once, and unless everything is owned,
                // the invitation is deferred to BonusStageDelay instead of the timer.
                Game.bonusStageUnlocked = 1;
                Game.unlockBonusStageFirstTime = 1;

				if (!Game.isEverythingAvailable ())
					Game.delayBonusStageInvitation = 1;
            }

            Game.SaveGameSettings ();

			if(Game.delayBonusStageInvitation != 1)
				BonusStageLock.instance.StartBonusStageTimer ();
        }

        if (MainMenuScreenScript.shouldShowInvitationPopup) // Envelope
        {
            // The envelope comes first when everything is owned or the bonus is still locked; with
            // a deferred invitation, the bonus popup waits for BonusStageDelay.
            if (Game.isEverythingAvailable () || Game.bonusStageUnlocked != 1) {
                DisplayEnvelopePopup ();
            } else if (Game.delayBonusStageInvitation != 1) {
                BonusStagePopup.SetActive (true);
            }
            fireworksCamera.gameObject.SetActive (false);
        } else {
            if (!Game.isEverythingAvailable () && Game.bonusStageUnlocked == 1) {
                BonusStagePopup.SetActive (true);
            }
            fireworksCamera.gameObject.SetActive (false);
        }

		// Shown one second after the map starts; clearing the flag keeps a later visit from
		// repeating it.
		if (MainMenuScreenScript.shouldShowCongratulationPopup) {
			Invoke ("ShowCongratulationPopup", 1f);
			MainMenuScreenScript.shouldShowCongratulationPopup = false;
		}

		// The background shows at once only when no reveal is deferred; otherwise BonusStageDelay
		// shows it two seconds in.
		if (Game.delayBonusStageInvitation != 1) {
			if (Game.isEverythingAvailable () || Game.bonusStageUnlocked == 1) {
				background.SetActive (true);
			} else {
				background.SetActive (false);
			}
		} else {
			StartCoroutine (BonusStageDelay ());
		}

		Invoke ("CheckForRateITPopup", 2f);
	}

	IEnumerator BonusStageDelay ()
    {
		// The deferral flag is cleared and saved first, so the staged reveal happens once even if
		// the screen is left before it ends.
		Game.delayBonusStageInvitation = 0;
		Game.SaveGameSettings ();

		fireworksCamera.gameObject.SetActive (true);
		// Fireworks come on; two seconds later the stage unlocks with its particles; two seconds
		// after that the fireworks give way to the bonus popup.
		yield return new WaitForSeconds (2f);
		background.SetActive (true);
		BonusStageLock.instance.UnlockStage ();
		yield return new WaitForSeconds (2f);
		fireworksCamera.gameObject.SetActive (false);
		BonusStagePopup.SetActive (true);
	}

	public static void DisplayEnvelopePopup ()
	{
		// The method is static, so the 0.6 s delay is scheduled on ScreenHandler; clearing the
		// flag shows the envelope once per request.
		ScreenHandler.instance.Invoke ("ShowEnvelopePopup", 0.6f);
		MainMenuScreenScript.shouldShowInvitationPopup = false;
	}

	void OnApplicationPause (bool paused)
    {
        if (!paused) // Resume
        {
            // On resume the bonus popup returns after a second, but only when the bonus is
            // unlocked, not everything is owned and none of the four popups is open.
            if (!Game.isEverythingAvailable () && Game.bonusStageUnlocked == 1 && !Invitation.activeSelf && !Envelope.activeSelf && !SelectProgram.activeSelf && !Store.activeSelf) {
                StartCoroutine (ShowBonusStagePopupAfterResume ());
            }
			if (Game.startBonusStage == 1) {
				// Recomputes the countdown from the saved deadline, so time spent paused is
				// counted.
				BonusStageLock.instance.StartBonusStageTimer ();
			}
		}
    }


    IEnumerator ShowBonusStagePopupAfterResume ()
    {
        yield return new WaitForSeconds (1.0f);
        BonusStagePopup.SetActive (true);
        fireworksCamera.gameObject.SetActive (false);
    }


	void OnDestroy ()
	{
		instance = null;
	}

    void OnEnable ()
    {
        Unibiller.onPurchaseCompleteEvent += HandleonPurchaseCompleteEvent;
        // Runs first after 20 s, then every 20 s while enabled; OnDisable cancels it.
        InvokeRepeating("PlayIdleAnimation", 20f, 20f);
    }

    void OnDisable ()
    {
        Unibiller.onPurchaseCompleteEvent -= HandleonPurchaseCompleteEvent;
        CancelInvoke("PlayIdleAnimation");
        // Puts the bubble back at its start position in case it was disabled mid-animation.
        ThoughtBubble.transform.localPosition = beginningPosition;
    }

    void CheckForRateITPopup ()
    {
        // Offered only when theme index 2 was the last stage chosen.
        if (Game.currentThemeIndex == 2)
            RateItHandler.ShowRateItPopup ();
    }

    void PlayIdleAnimation ()
    {
        int countStages = 0;

        bool anyStagesWithStars = false;
        // Counts stages with stars from index 0 and stops at the first with none; reaching index 8
        // ends the loop without counting it. Stars of 3, 2, 0 give a count of 2, so starsAwarded
        // needs entries up to the first zero or index 8.
        for (int i = 0; true; i++) {
            if (Game.starsAwarded [i] > 0) {
                if (i == 8) {
                    break; // 8 is the last stage
                }
                countStages++;
                    
                anyStagesWithStars = true;
            } else {
                break;
            }
        }
            
        // currentPlayerIndex must be valid for both arrays. MoveThoughtBubble turns these back
        // off, so they show only when it runs.
        if (anyStagesWithStars) {
            characters [Game.currentPlayerIndex].SetActive (true);
            titles [Game.currentPlayerIndex].SetActive (true);
            StartCoroutine (MoveThoughtBubble (countStages, anyStagesWithStars));
        }
    }

    IEnumerator MoveThoughtBubble (int numberOfStagesWithStars, bool doesAnyStageHaveStars)
    {
        // Random.Range with ints excludes the upper bound, so a count of 2 picks building 0 or 1.
        stageBuildings [Random.Range (0, numberOfStagesWithStars)].SetActive (true);
        doesAnyStageHaveStars = false;
        ThoughtBubble.GetComponent<TweenPosition> ().PlayForward ();
        ThoughtBubble.GetComponent<TweenPosition> ().ResetToBeginning ();
        // A run takes about six seconds, well inside the 20-second idle interval.
        yield return new WaitForSeconds (5.0f);

        ThoughtBubble.GetComponent<TweenPosition> ().PlayReverse ();
        yield return new WaitForSeconds (1.0f);
        for (int i = 0; i < stageBuildings.Length; i++) {
                stageBuildings [i].SetActive (false);
        }
        // The same index is used for titles, so titles must be at least as long as characters.
        for (int i = 0; i < characters.Length; i++) {
            characters [i].SetActive (false);
            titles [i].SetActive (false);
        }
    }


	void ShowCongratulationPopup ()
	{
		GameObject prefab = (GameObject)Resources.Load ("Panel - Game End");
		// Loads the prefab from Resources and parents it under the object tagged Root, so both
		// must exist.
		GameObject popup = NGUITools.AddChild (GameObject.FindGameObjectWithTag ("Root"), prefab);
		popup.SetActive (true);
	}

	public void OnBackButtonPressed ()
    {
        // Back is ignored while the envelope screen is open.
        if ((EnvelopeScreen.instance != null) && EnvelopeScreen.instance.gameObject.activeSelf) {
            return;
        }

		SoundFxManager.instance.buttonTapSound.Play ();
		gameObject.SetActive (false);
		ScreenHandler.instance.ShowMainMenuScreen ();
	}

	public void SelectStage (GameObject stageButton)
    {

	}

	public void StoreButtonPressed ()
	{
		SoundFxManager.instance.buttonTapSound.Play ();
		ScreenHandler.instance.ShowStorePopup ();
    }

    internal void RefreshScreen ()
    {
        // Closes the invitation popup if one exists, then marks every stage button as available to
        // play.
        if (InvitationSelectScreen.instance) {
            InvitationSelectScreen.instance.OnBackButtonClicked ();
        }
        for (int i = 0; i < stageButtons.Length; i++) {
            stageButtons [i].Refresh ();
        }
    }

    void HandleonPurchaseCompleteEvent (PurchaseEvent obj)
    {
        // Any completed purchase that leaves everything owned shows the bonus background.
        if (Game.isEverythingAvailable ()) {
            background.SetActive (true);
        }
    }
}
