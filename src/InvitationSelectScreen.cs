/*
 * Invitation popup for the current stage. It shows exactly one of three panels (locked, unlocked
 * or VIP) and loads the invitation texture named by the current theme's location. From there it
 * leads either to the full-version purchase or on to program select. Closing it turns the
 * fireworks camera back on and rewinds its scale tween, so the next BringItForward plays from the
 * start.
 */
using UnityEngine;

public class InvitationSelectScreen : MonoBehaviour
{
	public static InvitationSelectScreen instance;
	
	public GameObject lockedPanel;
	public GameObject unlockedPanel;
	public GameObject vipPanel;
	public TweenScale inviteContents;
	public UITexture invitationSelectTexture;
	
	public TweenScale tweenScaleComponent;
	
	void Awake()
	{
		instance = this;
	}
	
	void Start()
	{
		
	}
	
	internal void BringItForward()
	{
		SoundFxManager.instance.whosSound.Play();
		this.gameObject.SetActive(true);
		tweenScaleComponent.PlayForward();
	}
	
	public void OnBackButtonClicked()
	{
		SoundFxManager.instance.buttonSound1.Play();
		StageSelectScreen.instance.fireworksCamera.gameObject.SetActive(true);
		this.gameObject.SetActive(false);
		if(tweenScaleComponent)
		{
			tweenScaleComponent.ResetToBeginning();
		}
	}

	public void BtnUnlockEverythingClicked()
	{
		SoundFxManager.instance.buttonSound1.Play();
		Unibiller.initiatePurchase(GlobalObject.unlockEverythingInAppIdentifier, string.Empty);
	}
	
	public void ProceedToGameplay()
	{
		// The popup is closed first, so program select opens with the fireworks camera already
		// back on.
		OnBackButtonClicked();
		ScreenHandler.instance.ShowProgramSelectPopup();
	}
	
	internal void DisplayAlertPopup(bool isLocked,bool isAvailableToPlay)
	{
		invitationSelectTexture.mainTexture = GetInvitationTexture();
		
		if(isLocked)
		{
			ShowLockedPanel(string.Empty,string.Empty);
		}
		else
		{
			ShowUnlockedPanel(string.Empty,string.Empty,string.Empty);
		}
		
		// Textures that are no longer referenced, such as a previously shown invitation, can be
		// freed here.
		Resources.UnloadUnusedAssets();
		}
	
	internal void DisplayAlertPopup(int mLocationID)
	{
		// Location IDs 4 and above are locked: 3 shows the unlocked panel, 4 shows the locked one.
		var isLocked = mLocationID>=4;
		if(isLocked)
		{
			ShowLockedPanel(string.Empty,string.Empty);
		}
		else
		{
			ShowUnlockedPanel(string.Empty,string.Empty,string.Empty);
		}
		
	}
	
	void ShowStagePurchasePopup()
	{
		vipPanel.SetActive(true);
		lockedPanel.SetActive(false);
		unlockedPanel.SetActive(false);
		
	}
	
	void ShowUnlockedPanel(string name , string location ,string flagName)
	{
		unlockedPanel.SetActive(true);
		lockedPanel.SetActive(false);
		vipPanel.SetActive(false);
		
	}
	
	void ShowLockedPanel(string name, string location)
	{
		unlockedPanel.SetActive(false);
		lockedPanel.SetActive(true);
		vipPanel.SetActive(false);
	}
	
	Texture2D GetInvitationTexture()
	{
		// Builds Invitations/ plus Game.balletLocation at the current theme index; the as cast
		// yields null if the loaded asset is missing or not a Texture2D.
		var path = string.Format("Invitations/{0}",Game.balletLocation[Game.currentThemeIndex]);
		return Resources.Load(path) as Texture2D;
	}
}
