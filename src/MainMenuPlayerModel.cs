/*
 * Plays the Spin02 animation every two seconds, starting one second after Start.
 */
using UnityEngine;

public class MainMenuPlayerModel : MonoBehaviour {
	public Animation anim;
	// Use this for initialization
	void Start () {
		InvokeRepeating("PlayAnim",1,2);
	}
	
	void PlayAnim () {
		anim.Play("Spin02");
	}
}
