using UnityEngine;

/// <summary>
/// Settings panel. Music and sound buttons forward to AudioSettingsNGUI, and back hides the panel.
/// </summary>
public class SettingsScreen : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnBackButtonPressed ()
    {
        iTween.ScaleTo (gameObject, Vector3.zero, 0.5f);
        Invoke ("DeactivateScreen", 0.5f);
    }

    void DeactivateScreen ()
    {
        gameObject.SetActive (false);
        // Full size again for the next opening, which only activates the panel.
        transform.localScale = Vector3.one;
    }

    public void MusicButtonClicked ()
    {
        AudioSettingsNGUI.instance.MusicONOFFButtonClicked ();
    }

    public void SoundButtonClicked ()
    {
        AudioSettingsNGUI.instance.SoundONOFFButtonClicked ();
    }

    public void CreditsButton ()
    {
        Debug.Log ("Credit Button pressed");
    }
}
