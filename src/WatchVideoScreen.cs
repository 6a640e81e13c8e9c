/*
 * Shows the add-time video offer after a failed act. A radial gradient counts down 4 seconds, and
 * when time runs out or back is pressed, the final result screen appears. Tapping watch pauses the
 * countdown and plays a rewarded video. OnSuccessfulVideoWatched gives 15 more seconds and resumes
 * the act after 1 second.
 */
using TabTale.Plugins.PSDK;
using UnityEngine;

public class WatchVideoScreen : MonoBehaviour 
{
    public static WatchVideoScreen instance;

    [SerializeField]
    private Renderer radialGradientWhite;

    private float t;
    private bool pause;
    private float duration = 4f;

    void Awake ()
    {
        if (instance == null)
        {
            instance = this;
        }

        // The impression is logged once per object, in Awake, not on each enable.
        TTCommon.LogEvent("Impressions_With_RV_Available", false, new string[] { "RV", "Add_More_Time"});
    }

    void OnEnable()
    {
        // t and pause are reset on each enable, so every showing gets the full 4 seconds.
        t = 0f;
        pause = false;
    }

    void OnDestroy ()
    {
        instance = null;
    }

    private void Update()
    {
        if (!pause)
        {
            // t goes from 0 to 1 over duration seconds. Example: after 2 seconds, t is 0.5 and the
            // cutoff is about 0.5.
            t += Time.deltaTime / duration;
            radialGradientWhite.material.SetFloat("_Cutoff", Mathf.Lerp(0.001f, 1f, t));

            if (t >= 1f)
            {
                OnBackButtonClicked();
            }
        }
    }
    
    public void OnBackButtonClicked()
    {
        gameObject.SetActive(false);
        GameplayUIController.instance.Invoke("ShowFinalResultScreen", 1f);
        SoundFxManager.instance.buttonTapSound.Play();
    }

    public void ButtonWatchVideo()
    {
        TTCommon.LogEvent("Available_Clicks", false, new string[] { "RV", "Add_More_Time" });
        SoundFxManager.instance.buttonTapSound.Play();

        // The countdown stays stopped after the video until the panel is enabled again.
        pause = true;
        TTCommon.Instance.ShowRewardedVideo();
    }

    public void OnSuccessfulVideoWatched()
    {
        TTCommon.LogEvent("Video_Completed", false, new string[] { "RV", "Add_More_Time" });
        // timeLeft becomes 15. After 1 second, StartUpdatingTime restarts the clock and StartGame
        // sets the state back to Playing, so UpdateTime counts down again.
        BalletTimeManager.instance.timeLeft = 15;
        BalletTimeManager.instance.Invoke("StartUpdatingTime", 1f);
        BalletGameController.instance.Invoke("StartGame", 1f);
        gameObject.SetActive(false);
    }
}
