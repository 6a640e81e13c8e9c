/*
 * Drives one stage button on the map. The GameObject's name is the stage ID, which decides at
 * Start whether the button looks locked and whether it bobs as the newest stage. A click logs the
 * stage for analytics and stores the ID as Game.currentThemeIndex. It then either starts practice
 * directly or opens the invitation popup with this button's lock and availability flags.
 */
using UnityEngine;

public class StageButtonItem : MonoBehaviour
{
    UISprite thisSprite;
    UIButton myButton;
    public bool isLevelLocked;
    public bool isAvailableToPlay;

    int buttonID;
	void Start ()
	{
       

        thisSprite = gameObject.GetComponent<UISprite> ();
        myButton = GetComponent<UIButton> ();

        // The name must be a plain integer, or int.Parse throws.
        buttonID = int.Parse (gameObject.name);

        // With noOfStagesUnlocked at 3, buttons 0 to 3 are open and 4 to 7 are locked; ID 8, the
        // bonus stage, is never marked locked here.
        if(buttonID > Game.noOfStagesUnlocked && buttonID != 8)
        {
            myButton.normalSprite = "Indicator_Inactive";
            thisSprite.spriteName = "Indicator_Inactive";
            isLevelLocked = true;
        }
        else
        {
            isLevelLocked = false;
            myButton.normalSprite = "Indicator";
        }

        // Only the button whose ID equals the unlocked count gets the bobbing tween.
        if (buttonID == Game.noOfStagesUnlocked) {
            AnimateLastStageButton ();
        }
	}

    void AnimateLastStageButton ()
    {
        gameObject.AddComponent<TweenPosition> ();
        TweenPosition tween = gameObject.GetComponent<TweenPosition> ();
        tween.duration = 0.3f;
        Vector3 startPosition = transform.localPosition;
        tween.style = UITweener.Style.PingPong;
        tween.animationCurve = AnimationCurve.EaseInOut (0f, 0f, 1f, 1f);

        // Ping-pongs between 10 units below and 10 units above the starting spot, one leg every
        // 0.3 s.
        tween.from = new Vector3 (startPosition.x, startPosition.y - 10, startPosition.z);
        tween.to = new Vector3 (startPosition.x, startPosition.y + 10, startPosition.z);
    }

    internal void Refresh ()
    {
        // Called from StageSelectScreen.RefreshScreen; nothing in this class sets the flag back to
        // false.
        isAvailableToPlay = true;
    }

    public void OnButtonClicked()
    {
        string eventParameter = string.Empty;
        if (buttonID == 0) {
            eventParameter = "Practice";
        } else if (buttonID == 1) {
            eventParameter = "USA";
        } else if (buttonID == 2) {
            eventParameter = "Brazil";
        } else if (buttonID == 3) {
            eventParameter = "South Africa";
        } else if (buttonID == 4) {
            eventParameter = "Australia";
        } else if (buttonID == 5) {
            eventParameter = "Japan";
        } else if (buttonID == 6) {
            eventParameter = "France";
        } else if (buttonID == 7) {
            eventParameter = "Russia";
        } else if (buttonID == 8) {
            eventParameter = "BonusStage";
        } else {
            // Any ID outside 0 to 8 is logged with the same label as 6.
            eventParameter = "France";
        }
		TTCommon.LogEvent("Map", false, new string[] { "Clicks", eventParameter });
		SoundFxManager.instance.buttonTapSound.Play ();
        Game.currentThemeIndex = buttonID;

		print (Game.currentThemeIndex);
		// ID 0 is practice, a fixed 30-second session that skips the invitation popup.
		if (buttonID == 0) {
			GameVariables.gamePlayDuration = 30;
			Application.LoadLevel ("Ballet");
			return;
		}
        StageSelectScreen.instance.fireworksCamera.gameObject.SetActive (false);
        ScreenHandler.instance.ShowInvitationPopup ();
        InvitationSelectScreen.instance.DisplayAlertPopup (isLevelLocked, isAvailableToPlay);
    }

}
