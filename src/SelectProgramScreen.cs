/*
 * Popup for choosing a ballet session length of 30 or 60 seconds, or endless once that mode is
 * bought. Each choice sets GameVariables.gamePlayDuration and Game.isEndlessMode, plays the button
 * sound and loads the Ballet scene half a second later. Opening the popup hides the map's
 * fireworks camera and closing it shows the camera again.
 */
using UnityEngine;

public class SelectProgramScreen : MonoBehaviour {

    public static SelectProgramScreen instance;
    public TweenScale tweenScaleComponent;

    [SerializeField]
    UISprite              lockButton;

    void Awake ()
    {
        if (instance == null) {
            instance = this;
        }

        RefreshScreen ();
    }
    void OnDestroy ()
    {
        instance = null;
    }

    internal void RefreshScreen ()
    {
        if (Game.isEndlessPurchased == 1) {
            // Clears the lock sprite once endless mode is owned; this class calls it only in
            // Awake.
            lockButton.spriteName = string.Empty;
        }
    }

    internal void BringItForward ()
    {
        StageSelectScreen.instance.fireworksCamera.gameObject.SetActive (false);
        SoundFxManager.instance.whosSound.Play ();
        gameObject.SetActive (true);
        tweenScaleComponent.PlayForward ();
    }

    public void BackButtonClicked ()
    {
        SoundFxManager.instance.buttonSound1.Play ();
        StageSelectScreen.instance.fireworksCamera.gameObject.SetActive (true);

        gameObject.SetActive (false);
        // Rewinds the scale tween so the next BringItForward plays it from the start.
        tweenScaleComponent.ResetToBeginning ();
    }

    public void ProgramSelected30Sec ()
    {
        Game.isEndlessMode = false;
        SoundFxManager.instance.buttonSound1.Play ();
        GameVariables.gamePlayDuration = 30;
        Invoke ("LoadGamePlay", 0.5f);
    }

    public void ProgramSelected60Sec ()
    {
        Game.isEndlessMode = false;
        SoundFxManager.instance.buttonSound1.Play ();
        GameVariables.gamePlayDuration = 60;
        Invoke ("LoadGamePlay", 0.5f);
    }

    public void ProgramSelectedEndlessMode ()
    {

        SoundFxManager.instance.buttonSound1.Play ();

        // Without the purchase, the tap only starts the store purchase and no scene is loaded.
        if (Game.isEndlessPurchased != 1) {
            Unibiller.initiatePurchase (GlobalObject.unlockEndlessModeIdentifier, string.Empty);
        } else {
            Game.isEndlessMode = true;
            GameVariables.gamePlayDuration = 0;
            Invoke ("LoadGamePlay", 0.5f);
        }
    }

    void LoadGamePlay ()
    {
        Application.LoadLevel ("Ballet");
    }
}
