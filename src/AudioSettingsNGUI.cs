using UnityEngine;

public class AudioSettingsNGUI : MonoBehaviour
{
	public static AudioSettingsNGUI instance;
	// 1 for on; EnvironmentScript reads it to unmute the act's theme music.
	public static int musicStatus = 1;

	public AudioSource menuMusic;
	public UISprite musicButtonSprite;
	public UISprite soundButtonSprite;

	void Awake()
	{
		instance = this;
		musicStatus = PlayerPrefs.GetInt("Music Status", 1);
		ApplyMusicStatus();
		ApplySoundStatus();
	}

	public void MusicONOFFButtonClicked()
	{
		musicStatus = (musicStatus == 1) ? 0 : 1;
		PlayerPrefs.SetInt("Music Status", musicStatus);
		PlayerPrefs.Save();
		ApplyMusicStatus();
	}

	public void SoundONOFFButtonClicked()
	{
		Game.soundStatus = (Game.soundStatus == 1) ? 0 : 1;
		Game.SaveGameSettings();
		ApplySoundStatus();
	}

	void ApplyMusicStatus()
	{
		menuMusic.mute = (musicStatus != 1);
		musicButtonSprite.spriteName = (musicStatus == 1) ? "Music_On" : "Music_Off";
	}

	// The same rule TTCommon applies after an ad: every sound at volume 1, or all silent.
	void ApplySoundStatus()
	{
		float volume = (Game.soundStatus == 1) ? 1f : 0f;
		AudioSource[] audios = FindObjectsOfType<AudioSource>();
		foreach (AudioSource aSource in audios)
		{
			aSource.volume = volume;
		}
		soundButtonSprite.spriteName = (Game.soundStatus == 1) ? "Sound_On" : "Sound_Off";
	}
}
