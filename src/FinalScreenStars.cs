/*
 * Reveals the earned stars one at a time. After a 1-second wait, each star plays its filling
 * sound, scales in from zero over 0.4 seconds and starts its particles, then waits 0.6 seconds.
 * With 3 stars, the last appears 2.2 seconds in. A count of 0 shows none, and count must not be
 * larger than either array.
 */
using UnityEngine;
using System.Collections;

public class FinalScreenStars : MonoBehaviour
{
	public static FinalScreenStars instance;
	public GameObject[] starImages;
	public ParticleEmitter[] starParticles;

	void Awake()
	{
		instance = this;
	}

	internal IEnumerator AnimateStars(int count)
	{		
		yield return new WaitForSeconds(1.0f);

		for(int i=0; i<count; i++)
		{
			SoundFxManager.instance.starFillingSounds[i].Play();			
			starImages[i].SetActive(true);
			
			iTween.ScaleFrom(starImages[i],Vector3.zero,0.4f);
			starParticles[i].emit = true;
			yield return new WaitForSeconds(0.6f);			
		}	
	}	
}
