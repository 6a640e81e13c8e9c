/*
 * Dancer selection screen. On Start it binds each PlayerItem to its array index and plays the
 * title and item intro tweens. Choosing a dancer stores the index in Game.currentPlayerIndex and
 * switches to the stage map half a second later. While enabled it listens for completed purchases
 * and hides the unlock-all button once the dancer pack is owned.
 */
using UnityEngine;

public class PlayerSelectScreen : MonoBehaviour
{
	public static PlayerSelectScreen instance;
	
	public Transform uiGridTransform;
	
	public PlayerItem[] playerItemScripts;
	
	public TweenPosition titleTweenPosition;
	
	[SerializeField] GameObject unlockAllPlayersButton;

	void Awake()
	{
		if (instance == null)
		{
		    instance = this;
		}
		
		// Hidden here, on each showing and in HandleonPurchaseComplete, so the button stays hidden
		// whether the purchase came before, between or during this screen's showings.
		if(Game.isPlayerPurchased == 1)
		{
			// The button is hidden in three places: here, on every enable, and in the purchase
			// handler.
			unlockAllPlayersButton.SetActive(false);
		}
	}

	void Start()
	{
		PopulateScrollView();
	}
	
	void OnEnable()
	{
		// Paired with the OnDisable removal, so a hidden screen does not react to purchases.
		Unibiller.onPurchaseComplete += HandleonPurchaseComplete;
		if(Game.isPlayerPurchased == 1)
		{
			unlockAllPlayersButton.SetActive(false);
		}
	}
	
	void OnDisable()
	{
		Unibiller.onPurchaseComplete -= HandleonPurchaseComplete;
	}
	
	void OnDestroy()
	{
		instance = null;
	}

	void PopulateScrollView()
	{
		for(int i=0;i < playerItemScripts.Length ;i++)
		{
			// Slot i gets index i, so the array order must match Game's dancer order.
			playerItemScripts[i].ApplySettings(i,transform);
		}
		
		OnFocus();
	}

	public void OnFocus()
	{
		titleTweenPosition.ResetToBeginning();
		titleTweenPosition.PlayForward();
		
		for(int i=0;i < playerItemScripts.Length ;i++)
		{
			playerItemScripts[i].BringItForward();
		}
	}
	
	public void OnBackButtonPressed()
	{
		SoundFxManager.instance.buttonTapSound.Play();
		this.gameObject.SetActive(false);
		
		ScreenHandler.instance.ShowMainMenuScreen();
	}
	
	public void Refresh()
	{
		for(int i=0;i < playerItemScripts.Length ;i++)
		{
			playerItemScripts[i].Refresh();
		}
	}
	
	public void StoreButtonPressed()
	{
		SoundFxManager.instance.buttonTapSound.Play();
		ScreenHandler.instance.ShowStorePopup();
	}
	
	public void OnPlayerSelected(int index)
	{
		Game.currentPlayerIndex = index;
		// The screen stays up for 0.5 s after the choice before it hides itself and shows the map.
		Invoke("ShowStageSelectionScreen", 0.5f);
	}
	
	void ShowStageSelectionScreen() 
	{
		this.gameObject.SetActive(false);
		ScreenHandler.instance.ShowStageSelectionScreen();
	}
	
	public void PurchaseAllCharacters()
	{
		// Submit 'IAP CLicked' analytic
		TTCommon.LogEvent("Dancer_Select_Store", false, 
			new string[]{"Clicks", "Unlock_Dancers"});
			
		SoundFxManager.instance.buttonTapSound.Play();
		Unibiller.initiatePurchase(GlobalObject.unLockAllPlayerInAppIdentifier, string.Empty);
	}
	
	void HandleonPurchaseComplete (PurchasableItem obj)
	{
		// Only the dancer pack ID hides the button here. Other purchases that set
		// isPlayerPurchased take effect on the next Awake or OnEnable.
		if(obj.Id == GlobalObject.unLockAllPlayerInAppIdentifier)
		{
			unlockAllPlayersButton.SetActive(false);
		}
	}
}
