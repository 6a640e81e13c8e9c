/*
 * Offers to unlock all moves. It shows the store's localized price or "Get it!". Closing during
 * play resumes the act. Closing after the act goes to the map and shows an interstitial if ads
 * were not removed. The unlock button logs an event and starts the purchase through Unibiller.
 */
using UnityEngine;

public class UnlockMovesPopup : MonoBehaviour
{
    public static UnlockMovesPopup instance;
    public UILabel movePriceText;

    void Awake()
    {
        // The first instance is kept. OnDestroy clears it for the next scene.
        if(instance == null)
        {
            instance = this;
        }
        // Awake runs once per object, so the price is read on first activation and not again on
        // later openings.
        RefreshPrice();
    }

    void OnDestroy()
    {
        instance = null;
    }

    void RefreshPrice()
    {
        string localizedPrice = Unibiller.GetPurchasableItemById(GlobalObject.unlockAllMovesInAppIdentifier).localizedPriceString;
        // The fallback text appears only when the price string is null.
        if (localizedPrice != null)
        {
            movePriceText.text = localizedPrice;
        }
        else
        {
            movePriceText.text = "Get it!";
        }
    }

    public void CloseButtonClicked()
    {
        SoundFxManager.instance.buttonSound1.Play();
        Time.timeScale = 1.0f;
        // Pause means the popup was opened mid-act by ShowPurchaseMovesScreen. Finish means it
        // came from ShowPopups. In any other state, close only plays the sound and resets the time
        // scale.
        if (Game.gameState == Game.GameState.Pause)
        {
            Game.gameState = Game.GameState.Playing;
            gameObject.SetActive(false);
        }
        else if (Game.gameState == Game.GameState.Finish)
        {
            gameObject.SetActive(false);
            MainMenuScreenScript.mainMenuCameraPosition = MainMenuScreenScript.CameraPosition.Map;
            if (TTCommon.Instance != null && Game.adsIAPDone == 0)
            {
                TTCommon.Instance.ShowInterstitial(TTCommon.kInterstitialKey);
            }
            Application.LoadLevel("Main Menu");
        }        
    }

    public void UnlockAllMovesButtonClicked()
    {
        TTCommon.LogEvent("Moves_Popup_Store", false, new string[] { "Clicks", "Unlock_Moves" });
        SoundFxManager.instance.buttonSound1.Play();
        Unibiller.initiatePurchase(GlobalObject.unlockAllMovesInAppIdentifier, "");
    }
}
