/*
 * Switchboard for the menu scene's panels, reached through its static instance. Awake loads the
 * saved settings and sets the opening layout, with only the main menu, character select, stage
 * select and settings panels placed and just the main menu active. The Show methods either
 * activate a panel or hand off to a popup's BringItForward, and the full-screen ones record a
 * screen name that the store event reports as where the store was opened. They do not hide other
 * panels.
 */
using UnityEngine;

public class ScreenHandler : MonoBehaviour
{
	public static ScreenHandler instance;

	/// <summary>
	/// Set by the three full-screen Show methods; it is null if the store is opened before any of
	/// them runs.
	/// </summary>
	string currentScreenName;

	public GameObject					mainScreenParticleEffects;
	public GameObject                   mainMenuPanel;
	public GameObject                   characterSelectPanel;
	public GameObject                   stageSelectScreen;
    public EnvelopeScreen               envelopeScreenScript;
    public StoreScreenScript            storeScreenScript;
    public InvitationSelectScreen       invitationScreenScript;
    public SelectProgramScreen          programSelectScreen;
    public GameObject                   settingsPanel;
    public iTween.EaseType              settingScreenEase;

	void Awake()
	{
        // Done in Awake so Start methods in the scene read the loaded Game values.
        Game.LoadGameSettings();
		instance = this;

        mainMenuPanel.SetActive(true);
		characterSelectPanel.SetActive(false);
		stageSelectScreen.SetActive(false);
        settingsPanel.SetActive(false);
	}

    internal void ShowMainMenuScreen()
	{
        currentScreenName = "Cover_Page";
		instance.mainScreenParticleEffects.SetActive(true);
		mainMenuPanel.SetActive(true);
	}

	internal void ShowPlayerSelectScreen()
    {
        currentScreenName = "Dancer_Select";
		instance.mainScreenParticleEffects.SetActive(false);
		characterSelectPanel.SetActive(true);
        PlayerSelectScreen.instance.OnFocus();
	}

	internal void ShowStageSelectionScreen()
    {
        currentScreenName = "Map";
		instance.mainScreenParticleEffects.SetActive(false);
        stageSelectScreen.SetActive(true);
    }

    internal void ShowStorePopup ()
	{
		TTCommon.LogEvent("Got_to_Store", false, new string[] { "Scene_Source", currentScreenName });
		// Particles are hidden only over the main menu; StoreScreenScript turns them back on when
		// it closes there.
		if(mainMenuPanel.activeSelf)
			mainScreenParticleEffects.SetActive(false);
		storeScreenScript.BringItForward();
    }

    internal void ShowEnvelopePopup ()
    {
        envelopeScreenScript.BringItForward();
    }

    internal void ShowInvitationPopup ()
    {
        invitationScreenScript.BringItForward();
    }

    internal void ShowProgramSelectPopup ()
    {
        programSelectScreen.BringItForward();
    }

    internal void ShowSettingsScreen ()
    {
        settingsPanel.SetActive(true);
    }
}
