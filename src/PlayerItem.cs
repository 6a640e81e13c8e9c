/*
 * One dancer slot in the player select grid. ApplySettings binds it to an index. Refresh reads
 * that dancer's name sprite and lock state from Game. A click plays the dancer's sound, then opens
 * the store for a locked dancer or passes the index to PlayerSelectScreen.
 */
using UnityEngine;

public class PlayerItem : MonoBehaviour
{
	bool isLocked = false;
	
	public int itemIndex;
	
	public GameObject lockImage;
	
	public UISprite frameSprite;
	public UISprite playerNameSprite;
	public UISprite playerImage;
	
	public TweenScale playerTweenScale;
	
	void Start()
	{
		
	}
	
	internal void ApplySettings(int index,Transform myParent)
	{
		itemIndex = index;
		name = index.ToString();
		Refresh();
		gameObject.SetActive(true);
	}
	
	public void BringItForward()
	{
		// Starting from zero scale makes the tween grow the slot from nothing on each call.
		transform.localScale = Vector3.zero;
		playerTweenScale.ResetToBeginning();
		playerTweenScale.PlayForward();
	}
	
	internal void Refresh()
	{
		playerNameSprite.spriteName = Game.playerNames[itemIndex];
		playerNameSprite.MakePixelPerfect();
		
		// Depth alternates by index parity: even indices get 2 and odd indices get 1.
		frameSprite.depth = (itemIndex%2)*-1+2;
		
		// The lock state is cached here, so clicks use the value from the last Refresh.
		isLocked = (Game.isplayerUnlocked[itemIndex] == 0);
		
		lockImage.SetActive(isLocked);
	}
	
	public void OnPlayerClicked()
	{
		SoundFxManager.instance.ballerinaSelectSounds[itemIndex].Play();
		if(isLocked)
		{
			ScreenHandler.instance.ShowStorePopup();
			
		    return;
		}
		
		PlayerSelectScreen.instance.OnPlayerSelected(itemIndex);
	}
	
	void BuyAllPlayers()
	{
		Unibiller.initiatePurchase(GlobalObject.unLockAllPlayerInAppIdentifier,string.Empty);
	}
}
