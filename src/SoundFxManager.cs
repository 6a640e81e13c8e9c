/*
 * Holds the shared audio sources that screens play through SoundFxManager.instance; the last copy
 * to wake becomes the instance.
 */
using UnityEngine;

public class SoundFxManager : MonoBehaviour 
{
	public static SoundFxManager instance;
	public AudioSource buttonTapSound;
	public AudioSource buttonSound1;
	public AudioSource starSound;
	/// <summary>
	/// PlayerItem indexes this by dancer index, so it needs one entry for every dancer slot.
	/// </summary>
	public AudioSource[] ballerinaSelectSounds;
	public AudioSource envelopeShownSound;
	public AudioSource envelopeClickedSound;
	public AudioSource lessThanOneStarSound;
	public AudioSource levelClearSound;
	public AudioSource levelFailSound;
	public AudioSource clockTickSound;
	public AudioSource warningBellSound;
	public AudioSource tutorialTextChangeSound;
	public AudioSource whosSound;
	public AudioSource floorTapSound;
	public AudioSource starEnterSound;
	public AudioSource[] starFillingSounds;
	public AudioSource fireworks;
	
	void Awake()
	{
		instance = this;
	}
}
