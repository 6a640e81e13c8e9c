/*
 * If music is on, unmutes the theme track whose length matches the play duration, 60 seconds or
 * otherwise 30. It also scales the environment up for wide screens.
 */
using UnityEngine;

public class EnvironmentScript : MonoBehaviour 
{
	AudioSource themeMusic30Sec;
	AudioSource themeMusic60Sec;
	
	void Start () 
	{	
		themeMusic30Sec =  GameObject.Find("Theme Music 30").audio;
		themeMusic60Sec =  GameObject.Find("Theme Music 60").audio;

		// This only unmutes. The track that is not chosen keeps whatever mute state the scene
		// gives it.
		if(AudioSettingsNGUI.musicStatus == 1)
		{
			if(GameVariables.gamePlayDuration == 60)
			{
				themeMusic60Sec.mute = false;
			}
			else
			{
				themeMusic30Sec.mute = false;
			}
		}
		ApplyCameraAspect();
	}

    void ApplyCameraAspect()
    {
        float aspect = Camera.main.aspect;
        float aspectScale = 1.0f;
        // 16:9 is about 1.778, so 16:9 and wider screens scale by 1.12 in x and y. A 4:3 screen
        // (1.33) stays at 1.
        if (aspect >= 1.77f)
        {
            aspectScale = 1.12f;
        }
        transform.localScale = new Vector3(aspectScale, aspectScale, 1);
    }
}
