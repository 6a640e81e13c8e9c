/*
 * Store popup for five in-app products. RefreshScreen runs in Awake and is public for later calls.
 * It shows each product's localized price, "Get it!" when no price string is available, or "Owned"
 * with that product's button turned off. The IAP button handlers log an analytics click and pass
 * the product ID to Unibiller.initiatePurchase; results come through Unibiller's purchase events,
 * which this class does not subscribe to. BringItForward and OnBackButtonClicked open and close
 * the popup with a scale tween.
 */
using UnityEngine;

public class StoreScreenScript : MonoBehaviour
{
	public static StoreScreenScript instance;
    public TweenScale tweenScaleComponent;

	public GameObject unlockMovesButton;
	public GameObject unlockEndlessModeButton;
	public GameObject getFullVersionButton;
	public GameObject restorePurchaseButton;
	public GameObject noAdsButton;
    public GameObject unlockPlayersButton;
    public UILabel movePriceText;
    public UILabel dancerPriceText;
    public UILabel endlessModePriceText;
    public UILabel adsPriceText;
    public UILabel fullVersionPriceText;
    
	// Use this for initialization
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
	public void RefreshScreen ()
    {
        // The full version counts as owned by Game.isEverythingAvailable alone; each other product
        // also counts as owned when Game.isEverythingUnlocked is set.
        if (!Game.isEverythingAvailable ()) {
            string priceString = Unibiller.GetPurchasableItemById (GlobalObject.unlockEverythingInAppIdentifier).localizedPriceString;
            // A null price string falls back to the "Get it!" label; the same pattern repeats for
            // each product below.
            if (priceString != null) {
                fullVersionPriceText.text = priceString;

            } else {
                fullVersionPriceText.text = "Get it!";
            }
        } else {
            fullVersionPriceText.text = "Owned";
            // Only this method changes these buttons, and it never turns one back on.
            getFullVersionButton.GetComponent<UIButton> ().enabled = false;
        }


        if (Game.isMovesPurchased == 0 && Game.isEverythingUnlocked == 0) {
            string priceString = Unibiller.GetPurchasableItemById (GlobalObject.unlockAllMovesInAppIdentifier).localizedPriceString;
            if (priceString != null) {
                movePriceText.text = priceString;

            } else {
                movePriceText.text = "Get it!";
            }
        } else {
            movePriceText.text = "Owned";
            unlockMovesButton.GetComponent<UIButton> ().enabled = false;
        }


        if (Game.isPlayerPurchased == 0 && Game.isEverythingUnlocked == 0) {
            string priceString = Unibiller.GetPurchasableItemById (GlobalObject.unLockAllPlayerInAppIdentifier).localizedPriceString;
            if (priceString != null) {
                dancerPriceText.text = priceString;

            } else {
                dancerPriceText.text = "Get it!";
            }
        } else {
            dancerPriceText.text = "Owned";
            unlockPlayersButton.GetComponent<UIButton> ().enabled = false;
        }



        if (Game.isEndlessPurchased == 0 && Game.isEverythingUnlocked == 0) {
            string priceString = Unibiller.GetPurchasableItemById (GlobalObject.unlockEndlessModeIdentifier).localizedPriceString;
            if (priceString != null) {
                endlessModePriceText.text = priceString;

            } else {
                endlessModePriceText.text = "Get it!";
            }
        } else {
            endlessModePriceText.text = "Owned";
            unlockEndlessModeButton.GetComponent<UIButton> ().enabled = false;
        }

        if (Game.adsIAPDone == 0 && Game.isEverythingUnlocked == 0) {
            string priceString = Unibiller.GetPurchasableItemById (GlobalObject.removeAdsInAppIdentifier).localizedPriceString;
            if (priceString != null) {
                adsPriceText.text = priceString;

            } else {
                adsPriceText.text = "Get it!";
            }
        } else {
            adsPriceText.text = "Owned";
            noAdsButton.GetComponent<UIButton> ().enabled = false;
        }
    }

    internal void BringItForward ()
    {
        SoundFxManager.instance.whosSound.Play ();
        gameObject.SetActive (true);
        tweenScaleComponent.PlayForward ();
    }

    public void OnBackButtonClicked()
    {
        // Mirrors ShowStorePopup: particles hidden on the way in come back only when the store was
        // over the main menu.
        if (ScreenHandler.instance.mainMenuPanel.activeSelf) {
            ScreenHandler.instance.mainScreenParticleEffects.SetActive (true);
        }
		TTCommon.LogEvent("Main_Store", false, new string[] { "Clicks", "Close" });
        gameObject.SetActive (false);
        // Rewinds the tween so the next BringItForward scales up from the start.
        tweenScaleComponent.ResetToBeginning ();
		SoundFxManager.instance.buttonSound1.Play ();
	}

	public void IAPBtnUnlockBalletMoves ()
    {
		TTCommon.LogEvent("Main_Store", false, new string[] { "Clicks", "Unlock_Moves" });
		SoundFxManager.instance.buttonSound1.Play ();
		Debug.Log ("IAPBtnUnlockBalletMoves");
        // Only starts the purchase; ownership flags and this screen's labels are not updated here.
        Unibiller.initiatePurchase (GlobalObject.unlockAllMovesInAppIdentifier, string.Empty);
	}

	public void IAPBtnUnlockEndlessMode ()
    {
		TTCommon.LogEvent("Main_Store", false, new string[] { "Clicks", "Unlock_Endless" });
		SoundFxManager.instance.buttonSound1.Play ();
		Debug.Log ("IAPBtnUnlockEndlessMode");
		Unibiller.initiatePurchase (GlobalObject.unlockEndlessModeIdentifier, string.Empty);
	}

    public void IAPBtnUnlockAllDancers()
    {
		TTCommon.LogEvent("Main_Store", false, new string[] { "Clicks", "Unlock_Dancers" });
		SoundFxManager.instance.buttonSound1.Play ();
		Unibiller.initiatePurchase (GlobalObject.unLockAllPlayerInAppIdentifier, string.Empty);
    }

    public void IAPBtnUnlockEverything()
    {
		TTCommon.LogEvent("Main_Store", false, new string[] { "Clicks", "Full_Version" });
		SoundFxManager.instance.buttonSound1.Play ();
		Unibiller.initiatePurchase (GlobalObject.unlockEverythingInAppIdentifier, string.Empty);
    }

	public void IAPBtnRemoveAds ()
    {
		TTCommon.LogEvent("Main_Store", false, new string[] { "Clicks", "Remove_Ads" });
		SoundFxManager.instance.buttonSound1.Play ();
		Unibiller.initiatePurchase (GlobalObject.removeAdsInAppIdentifier, string.Empty);
    }
		
	public void BtnRestore ()
    {
		TTCommon.LogEvent("Main_Store", false, new string[] { "Clicks", "Restore" });
		SoundFxManager.instance.buttonSound1.Play ();
		Debug.Log ("BtnRestore");
		// Restores earlier purchases through Unibiller; this class updates its labels only in
		// RefreshScreen.
		Unibiller.restoreTransactions ();
	}
}
