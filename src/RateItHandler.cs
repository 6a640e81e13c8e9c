/*
 * Schedules the rate-us prompt. It counts boots in PlayerPrefs and, from the fifth counted boot
 * on, shows the rate popup 1.5 s later unless the player opted out. Showing the popup resets the
 * count to 0, so without an opt-out the popup comes back every fifth boot. After an opt-out the
 * count keeps rising, but nothing is shown.
 */
using UnityEngine;

public class RateItHandler : MonoBehaviour
{
	public static RateItHandler instance = null;
	
	public RateItHandler()
	{
	}
	
	public static int neverShowPopup = 0;
	public static int bootupCount = 0;
	
	void Awake ()
	{
		if(instance==null)
		{
			instance = this;
		}
	}
	
	// Use this for initialization
	void Start()
	{
		//set the never show popup property
		neverShowPopup = PlayerPrefs.GetInt("Never Show Popup", neverShowPopup);
		// The loaded value falls back to the current static value when nothing is stored.
		bootupCount = PlayerPrefs.GetInt("Bootup Count", bootupCount);
	}
	
	void OnDestroy()
	{
		instance = null;
	}
	
	public void RateUsBootupCount()
	{		
		bootupCount++;
		PlayerPrefs.SetInt("Bootup Count", bootupCount);
		PlayerPrefs.Save();
		
		// At a count of 5 or more the popup is scheduled, e.g. the fifth boot gives 5.
		if(bootupCount >= 5)
		{
			Invoke("ShowRateIT",1.5f);
		}
	}
	
	void ShowRateIT()
	{
		ShowRateItPopup();
	}
	
	public static void ShowRateItPopup()
	{		
		if(neverShowPopup == 1)
		    return;
		
		// bootup count will be reset to 0
		bootupCount = 0;
		PlayerPrefs.SetInt("Bootup Count", bootupCount);
		
		var popupObject = (GameObject)Resources.Load("Panel - Rate");
		// The popup prefab is instantiated as a child of the object tagged Root.
		popupObject = NGUITools.AddChild(GameObject.FindGameObjectWithTag ("Root"),popupObject);
		popupObject.SetActive(true);
	}
	
	//called when the never show popup button is clicked
	public static void NeverShowPopupClicked()
	{
		neverShowPopup = 1;
		PlayerPrefs.SetInt("Never Show Popup", neverShowPopup);
	}
	
    void OnApplicationFocus(bool focus)
    {
    }
}
