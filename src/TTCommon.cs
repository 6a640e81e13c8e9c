/*
 * Keeps one persistent object that starts the ad SDK and the Unibiller store, then reacts to their
 * events. Ads are requested through ShowInterstitial, ShowBannerAds, HideBannerAds and
 * ShowAppShelf. The SDK callbacks mute the active AudioSources when an ad or app shelf appears.
 * When it closes they set volume from Game.soundStatus and bring the banner back. The flags
 * _isInterstitialShown and _isBannerShown are shared by these calls and the Android back key
 * handler. Analytics calls run as coroutines on the singleton that wait until the analytics
 * service exists; purchase results are logged there, and completed purchases are also reported to
 * AppsFlyer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TabTale.Plugins.PSDK;

/// <summary>
/// The AudioSource is what the inherited audio property plays app shelf sounds through; Awake also
/// adds one if it is missing.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class TTCommon : MonoBehaviour {
	//======================================================= ATTRIBUTES
	public static TTCommon Instance;
	
	//======================================================= FIELDS
	const double minAdDelay = 30.0;
	
	/// <summary>
	/// PlayerPrefs key; any nonzero value blocks banners and every interstitial location except
	/// kSessionStartKey.
	/// </summary>
	public const string kHasPurchasedAdsRemoval = "Ads IAP Done";
	
	/// <summary>
	/// EncPlayerPrefs key, read and incremented once in each Awake that becomes the singleton.
	/// </summary>
	const string kLaunchCount = "LaunchCount";

	/// <summary>
	/// When this location loads it is shown through ShowInterstitial, even after ads removal; when
	/// it fails to load, the banner is shown instead.
	/// </summary>
	public const string kSessionStartKey = "sessionStart";
	public const string kInterstitialKey = "interstitial";
	public const string kMoreAppsKey = "moreApps";
	/// <summary>
	/// Set to local time whenever ShowInterstitial gets a SHOWING status.
	/// </summary>
	System.DateTime lastAdDateTime;
	/// <summary>
	/// Turns true on the first banner that Show accepts and is never reset here.
	/// </summary>
	bool hasShownBanner = false;
	
	bool _isPSDKInitialized = false;
	/// <summary>
	/// True from a location's shown event or a rewarded video's will-show event until the matching
	/// close; while true the Android back key calls CloseAppShelf.
	/// </summary>
	bool _isInterstitialShown = false;
	/// <summary>
	/// True only after banner.Show() returned true; ShowBannerAds skips the SDK while it is set and
	/// HideBannerAds clears it.
	/// </summary>
	bool _isBannerShown = false;
	
	//======================================================= PROPERTIES
	public bool IsPSDKInitialized { get { return _isPSDKInitialized; } }
	public bool IsInterstitialShown { get { return _isInterstitialShown; } }
	public bool IsBannerShown { get { return _isBannerShown; } }
	
	//======================================================= PUBLIC METHODS
	// analytics
	public static void LogEvent(string eventName, bool isTimed, params string[] keyValuePairs) {
		// Arguments must come as key, value pairs: an odd count makes ii+1 run past the array and
		// throw, and a repeated key throws from Dictionary.Add.
		Dictionary<string, string> eventParams = new Dictionary<string, string>();
		for (int ii = 0; ii < keyValuePairs.Length; ii += 2) {
			eventParams.Add(keyValuePairs[ii], keyValuePairs[ii+1]);
		}
		
		// If Instance is not set yet, StartSGFCoroutine returns null and the event is not logged.
		StartSGFCoroutine(LogEventRoutine(eventName, eventParams, isTimed));
	}
	
	static IEnumerator LogEventRoutine(string eventName, Dictionary<string, string> eventParams, bool isTimed) {
		// Polls once per frame, so an event logged before the analytics service exists is delayed
		// until it appears.
		while (PSDKMgr.Instance.GetAnalyticsService(true) == null) {
			yield return null;
		}
		
		Debug.Log("<color=white>Logging event = " + eventName + "</color>");
		
		PSDKMgr.Instance.GetAnalyticsService(true).LogEvent(eventName, eventParams, isTimed);
	}
	
	public static void EndLogEvent(string eventName, params string[] keyValuePairs) {
		Dictionary<string, string> eventParams = new Dictionary<string, string>();
		for (int ii = 0; ii < keyValuePairs.Length; ii += 2) {
			eventParams.Add(keyValuePairs[ii], keyValuePairs[ii+1]);
		}
		
		StartSGFCoroutine(EndLogEventRoutine(eventName, eventParams));
	}
	
	static IEnumerator EndLogEventRoutine(string eventName, Dictionary<string, string> eventParams) {
		while (PSDKMgr.Instance.GetAnalyticsService(true) == null) {
			yield return null;
		}
		
		Debug.Log("<color=white>End logging event = " + eventName + "</color>");
		
		PSDKMgr.Instance.GetAnalyticsService(true).EndLogEvent(eventName, eventParams);
	}
	
	// coroutine
	public static SGFCoroutine StartSGFCoroutine(IEnumerator routine) {
		// Without the singleton there is no MonoBehaviour to run the routine on, so null is
		// returned.
		if (Instance != null) {
			SGFCoroutine coroutine = new SGFCoroutine(routine);
			// The routine runs on the singleton's game object, so it ends if that object is
			// destroyed; the Unity handle is kept on the wrapper.
			coroutine.Coroutine = Instance.StartCoroutine(coroutine.Run());
			return coroutine;
		}
		return null;
	}
	
	public static SGFCoroutine<T> StartSGFCoroutine<T>(IEnumerator routine) {
		SGFCoroutine<T> coroutine = new SGFCoroutine<T>(routine);
		// Unlike the non-generic overload this dereferences Instance directly, so it must only be
		// called after Awake has set it.
		coroutine.Coroutine = Instance.StartCoroutine(coroutine.Run());
		return coroutine;
	}
	
	//======================================================= UNITY METHODS
	void Awake() {
		// DontDestroyOnLoad keeps the first instance alive across scene loads; a copy from a later
		// load of its scene removes itself and counts no launch.
		if (Instance != null && Instance != this) {
			Destroy(this);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
		
		// Counts launches: the stored value is incremented and saved immediately, once per
		// process, because later copies return before reaching here.
		int launchCount = EncPlayerPrefs.GetInt(kLaunchCount);
		EncPlayerPrefs.SetInt(kLaunchCount, ++launchCount);
		EncPlayerPrefs.Save();
		
		// RequireComponent normally supplies the AudioSource; this covers a component added at
		// runtime without one.
		if (gameObject.GetComponent<AudioSource>() == null) {
			gameObject.AddComponent<AudioSource>();
		}
	}
	
	void OnDestroy() {
	}
	
	void Start() {
		// intialize psdk
		if (PSDKMgr.Instance.Setup(null, null)) {
			PSDKMgr.Instance.GetAppLifecycleManager().SetConfigParams(300, 3600);
		}
	
		// intialize unibill
		Unibiller.Initialise(null);
	}
	
	void OnLevelWasLoaded(int level) {
	}
	
	void Update() {
		// giving back button capability on android
		if (Application.platform == RuntimePlatform.Android) {
			// Only acts while an ad or shelf is flagged as shown; otherwise the key is left to the
			// rest of the game.
			if (Input.GetKeyDown(KeyCode.Escape)) {
				if (_isInterstitialShown) {
					Debug.Log("AndroidBackButtonPressed:: AppShelf shown closing it");
					CloseAppShelf();
				}
			}
		}
	}
	
	void OnEnable() {
		// Each subscription here has a matching removal in OnDisable; a new handler must be added
		// to both so a disabled or destroyed object stops receiving callbacks.
		PsdkSingleton<PsdkStartupListnerService>.Instance.onPsdkReady += PSDKReady;
		PsdkSingleton<PsdkEventSystem>.Instance.onResumeEvent += PSDKResumeEvent;
		
		PsdkSingleton<PsdkAppShelfListnerService>.Instance.onPlaySoundEvent += HandleAppShelfPlaySound;
		PsdkSingleton<PsdkAppShelfListnerService>.Instance.onStartAnimationEndedEvent += HandleAppShelfStartAnimationEnded;
		
		PsdkSingleton<PsdkLocationListnerService>.Instance.onShownEvent += HandleShownEvent;
		PsdkSingleton<PsdkLocationListnerService>.Instance.onClosedEvent += HandleClosedEvent;
		PsdkSingleton<PsdkLocationListnerService>.Instance.onConfigurationLoadedEvent += HandleConfigurationLoaded;
		PsdkSingleton<PsdkLocationListnerService>.Instance.onLocationFailedEvent += HandleLocationFailed;
		PsdkSingleton<PsdkLocationListnerService>.Instance.onLocationLoadedEvent += HandleLocationLoaded;
		
		PsdkSingleton<PsdkRewardedAdsListnerService>.Instance.adWillShowEvent += HandleRewardedVideoAdWillShow;
		PsdkSingleton<PsdkRewardedAdsListnerService>.Instance.adDidClosedWithResultEvent += HandleRewardedVideoAdDidClose;
		PsdkSingleton<PsdkRewardedAdsListnerService>.Instance.adIsNotReadyEvent += HandleRewardedVideoAdIsNotReady;
		PsdkSingleton<PsdkRewardedAdsListnerService>.Instance.adIsReadyEvent += HandleRewardedVideoAdIsReady;
		
		PsdkSingleton<PsdkBannersListnerService>.Instance.onBannerShownEvent += HandleBannerShownEvent;
		PsdkSingleton<PsdkBannersListnerService>.Instance.onBannerFailedEvent += HandleBannerFailedEvent;
		PsdkSingleton<PsdkBannersListnerService>.Instance.onBannerConfigurationUpdateEvent += HandleBannerConfigurationUpdateEvent;
		
		Unibiller.onPurchaseFailed += HandlePurchaseFailed;
		Unibiller.onPurchaseCancelled += HandlePurchaseCancelled;
		Unibiller.onPurchaseCompleteEvent += HandlePurchaseCompleteEvent;
		
		EtceteraAndroidManager.alertButtonClickedEvent += HandleAlertButtonClickedEvent;
	}
	
	void OnDisable() {
		PsdkSingleton<PsdkStartupListnerService>.Instance.onPsdkReady -= PSDKReady;
		PsdkSingleton<PsdkEventSystem>.Instance.onResumeEvent -= PSDKResumeEvent;
		
		PsdkSingleton<PsdkAppShelfListnerService>.Instance.onPlaySoundEvent -= HandleAppShelfPlaySound;
		PsdkSingleton<PsdkAppShelfListnerService>.Instance.onStartAnimationEndedEvent -= HandleAppShelfStartAnimationEnded;
		
		PsdkSingleton<PsdkLocationListnerService>.Instance.onShownEvent -= HandleShownEvent;
		PsdkSingleton<PsdkLocationListnerService>.Instance.onClosedEvent -= HandleClosedEvent;
		PsdkSingleton<PsdkLocationListnerService>.Instance.onConfigurationLoadedEvent -= HandleConfigurationLoaded;
		PsdkSingleton<PsdkLocationListnerService>.Instance.onLocationFailedEvent -= HandleLocationFailed;
		PsdkSingleton<PsdkLocationListnerService>.Instance.onLocationLoadedEvent -= HandleLocationLoaded;
		
		PsdkSingleton<PsdkRewardedAdsListnerService>.Instance.adWillShowEvent -= HandleRewardedVideoAdWillShow;
		PsdkSingleton<PsdkRewardedAdsListnerService>.Instance.adDidClosedWithResultEvent -= HandleRewardedVideoAdDidClose;
		PsdkSingleton<PsdkRewardedAdsListnerService>.Instance.adIsNotReadyEvent -= HandleRewardedVideoAdIsNotReady;
		PsdkSingleton<PsdkRewardedAdsListnerService>.Instance.adIsReadyEvent -= HandleRewardedVideoAdIsReady;
		
		PsdkSingleton<PsdkBannersListnerService>.Instance.onBannerShownEvent -= HandleBannerShownEvent;
		PsdkSingleton<PsdkBannersListnerService>.Instance.onBannerFailedEvent -= HandleBannerFailedEvent;
		PsdkSingleton<PsdkBannersListnerService>.Instance.onBannerConfigurationUpdateEvent -= HandleBannerConfigurationUpdateEvent;
		
		Unibiller.onPurchaseFailed -= HandlePurchaseFailed;
		Unibiller.onPurchaseCancelled -= HandlePurchaseCancelled;
		Unibiller.onPurchaseCompleteEvent -= HandlePurchaseCompleteEvent;
		
		EtceteraAndroidManager.alertButtonClickedEvent -= HandleAlertButtonClickedEvent;
	}
	
	void HandleAlertButtonClickedEvent (string buttonName) {
		// Exact, case-sensitive match on the button label; any other button does nothing.
		if (buttonName == "OK!") {
			Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.themepark");
		}
	}
	
	public void DebugLog(string info) {
		// isDebugBuild is true in the editor and development builds, so these messages are dropped
		// from release builds.
		if(Debug.isDebugBuild) {
			Debug.Log(info);
		}
	}
	
	public void ShowRewardedVideo() {
		IPsdkRewardedAds rva = PSDKMgr.Instance.GetRewardedAdsService();
		
		// Does nothing when the service is missing or no ad is ready; callers get no result from
		// this method.
		if (rva != null && rva.IsAdReady()) {
			rva.ShowAd();
		}
	}
	
	public void ShowInterstitial(string location=kInterstitialKey) {
		// Example: ShowInterstitial("interstitial") after ads removal returns here, but
		// ShowInterstitial("sessionStart") still goes on to the location manager.
		if (location != kSessionStartKey && PlayerPrefs.GetInt(kHasPurchasedAdsRemoval) != 0) return;
		
		LocationMgrStatus status = PSDKMgr.Instance.GetLocationManagerService().Show(location);
		
		// The time stamp and banner hiding happen only when the manager reports SHOWING; other
		// statuses leave both unchanged.
		if (status == LocationMgrStatus.SHOWING) {
			lastAdDateTime = System.DateTime.Now;
			HideBannerAds();
		}
	}

	public void ShowBannerAds() {
		if (PlayerPrefs.GetInt(kHasPurchasedAdsRemoval) != 0) return;
		
		IPsdkBanners banner = PSDKMgr.Instance.GetBannersService();

		if (!_isBannerShown && banner != null && banner.Show()) {
			_isBannerShown = true;
			if (!hasShownBanner) {
				hasShownBanner = true;
			}
		}
	}

	public void HideBannerAds() {
		IPsdkBanners banner = PSDKMgr.Instance.GetBannersService();

		// Hide is sent only when the SDK reports the banner active; the flag is cleared either way,
		// so a later ShowBannerAds call shows it again.
		if (_isBannerShown && banner != null && banner.IsActive()) {
			PSDKMgr.Instance.GetBannersService().Hide();
		}
		_isBannerShown = false;
	}
	
	public void ShowAppShelf(string location=kMoreAppsKey) {
		IPsdkAppShelf appShelf = PSDKMgr.Instance.GetAppShelf();
		
		// Shows only a location the app shelf reports ready. No ads removal check is made here,
		// and the banner is hidden without looking at the status Show returns.
		if (appShelf != null && appShelf.IsLocationReady(location)) {
			PSDKMgr.Instance.GetLocationManagerService().Show(location);
			HideBannerAds();
		}
	}
	
	public void CloseAppShelf() {
		PSDKMgr.Instance.GetAppShelf().Close();
	}

	//===============
	// Listeners
	//===============  
	void PSDKReady() {
		// AppIsReady is sent once per instance even if the ready event fires again; resumes are
		// handled separately below.
		if (!_isPSDKInitialized) {
			DebugLog("PSDK is Ready");
			
			_isPSDKInitialized = true;
			
			PSDKMgr.Instance.AppIsReady();
		}   
	}

	void PSDKResumeEvent(AppLifeCycleResumeState rs) {
		DebugLog("PSDK resumed with state: " + rs);
		// Unlike PSDKReady, every resume calls AppIsReady again.
		PSDKMgr.Instance.AppIsReady();
	}
	
	//
	// location listners
	//
	void HandleShownEvent(string location) {
		DebugLog("Handle Shown Event for location");
		
		_isInterstitialShown = true;
		// FindObjectsOfType returns only active objects, so an AudioSource enabled later is not
		// muted by this loop.
		AudioSource[] audios = FindObjectsOfType<AudioSource>();
		foreach (AudioSource aSource in audios) {
			aSource.volume = 0;
		}
		
		HideBannerAds();
	}

	void HandleClosedEvent(string location) {
		DebugLog("Handle Closed Event for location");

		_isInterstitialShown = false;
		// Volume is restored to 1 only when Game.soundStatus is 1; any other value leaves all
		// sources at 0.
		if (Game.soundStatus == 1) {
			AudioSource[] audios = FindObjectsOfType<AudioSource>();
			foreach (AudioSource aSource in audios) {
				aSource.volume = 1;
			}
		}
		else {
			AudioSource[] audios = FindObjectsOfType<AudioSource>();
			foreach (AudioSource aSource in audios) {
				aSource.volume = 0;
			}
		}
		
		ShowBannerAds();
	}

	void HandleConfigurationLoaded() {
		DebugLog("Handle Configuration Loaded");
	}

	void HandleLocationFailed(string location, string psdkError) {
		DebugLog("Handle Location Failed.  Location: " + location +
			" psdkError: " + psdkError);
		
		// A failed session start ad falls back to the banner, since no close event will follow to
		// show it.
		if (location == kSessionStartKey) {
			ShowBannerAds();
		}
	}

	void HandleLocationLoaded(string location) {
		DebugLog("Handle Location Loaded.  Location: " + location);
		
		// Other locations are only logged when loaded; they are shown when the game asks for them.
		if (location == kSessionStartKey) {
			ShowInterstitial(location);
		}
	}
	
	//
	// rewarded video listners
	//
	void HandleRewardedVideoAdIsReady() {
		DebugLog("Handle Rewarded Video Ad Is Ready");
	}

	void HandleRewardedVideoAdIsNotReady() {
		DebugLog("Handle Rewarded Video Ad Is Not Ready");
	}

	void HandleRewardedVideoAdWillShow() {
		DebugLog("Handle Rewarded Video Ad Will Show");
		
		// Reuses the interstitial flag, so the back key during a video also calls CloseAppShelf.
		_isInterstitialShown = true;
		AudioSource[] audios = FindObjectsOfType<AudioSource>();
		foreach (AudioSource aSource in audios) {
			aSource.volume = 0;
		}
		
		HideBannerAds();
	}

	void HandleRewardedVideoAdDidClose(bool rewarded) {
		DebugLog("Handle Rewarded Video Ad Did Close");
		
		// The watch screen gets a result for every close: success when rewarded, otherwise the
		// same path as pressing back.
		if (rewarded) {
			WatchVideoScreen.instance.OnSuccessfulVideoWatched ();
		}
		else {
			WatchVideoScreen.instance.OnBackButtonClicked ();
		}
		
		_isInterstitialShown = false;
		if (Game.soundStatus == 1) {
			AudioSource[] audios = FindObjectsOfType<AudioSource>();
			foreach (AudioSource aSource in audios) {
				aSource.volume = 1;
			}
		}
		else {
			AudioSource[] audios = FindObjectsOfType<AudioSource>();
			foreach (AudioSource aSource in audios) {
				aSource.volume = 0;
			}
		}
		
		ShowBannerAds();
	}
	
	//
	// banner listners
	//
	void HandleBannerConfigurationUpdateEvent() {
		DebugLog("Handle Banner Configuration Update Event.");
	}

	void HandleBannerFailedEvent() {
		DebugLog("Handle Banner Failed Event.");
	}

	void HandleBannerShownEvent() {
		DebugLog("Handle Banner Shown Event");
	}
	
	//
	// app shelf listners
	//
	void HandleAppShelfPlaySound(AudioClip ac) {
		DebugLog("Handle App Shelf Play Sound");
		
		// Uses the AudioSource on this object that RequireComponent and Awake ensure exists.
		audio.clip = ac;
		audio.Play();
	}

	void HandleAppShelfStartAnimationEnded() {
		DebugLog("Handle App Shelf Start Animation Ended");
		
		audio.Stop();
	}

	// unibill listners
	void HandlePurchaseFailed(PurchasableItem item) {
		DebugLog("Handle Purchase Failed");
		
		// An item still available to purchase is logged as "Unknown"; one that is not is logged as
		// "Invalid Product ID".
		LogEvent("Failed_Purchase", false, "Failed_Reason", (item.AvailableToPurchase ? "Unknown" : "Invalid Product ID"));
	}
	
	void HandlePurchaseCancelled(PurchasableItem item) {
		DebugLog("Handle Purchase Cancelled");
		
		LogEvent("Failed_Purchase", false, "Failed_Reason", "Cancelled");
	}

	void HandlePurchaseCompleteEvent(PurchaseEvent purchaseEvent) {
		DebugLog("Handle Purchase Complete Event");
		
		PurchasableItem purchasedItem = purchaseEvent.PurchasedItem;
		
		if (purchasedItem != null) {
			string sceneName = string.Empty;
			// In the Ballet scene the name comes from the theme index, e.g. index 2 gives "Brazil"
			// and index 5 gives "Japan".
			if (Application.loadedLevelName == "Ballet") {
				sceneName = ( Game.currentThemeIndex == 0 ? "Practice" : (Game.currentThemeIndex == 1 ? "USA" : (Game.currentThemeIndex == 2 ? "Brazil" : (Game.currentThemeIndex == 3 ? "South Africa" : (Game.currentThemeIndex == 4 ? "Australia" : (Game.currentThemeIndex == 5 ? "Japan" : (Game.currentThemeIndex == 6 ? "France" : (Game.currentThemeIndex == 7 ? "Russia" : "France")
						)))))));
			}
			else if (ScreenHandler.instance.mainMenuPanel.activeSelf) {
				sceneName = "Cover_Page";
			}
			else if (ScreenHandler.instance.characterSelectPanel.activeSelf) {
				sceneName = "Dancer_Select";
			}
			else if (ScreenHandler.instance.programSelectScreen.gameObject.activeSelf) {
				sceneName = "Map";
			}
			
			string storeRef = string.Empty;
			// Store_Ref below is this prefix plus "_" and the item name, e.g. "Main_Store_"
			// followed by the item's name.
			if (Application.loadedLevelName == "Ballet") {
				storeRef = "Moves_Popup_Store";
			}
			else if (ScreenHandler.instance.storeScreenScript.gameObject.activeSelf) {
				storeRef = "Main_Store";
			}
			else {
				storeRef = "Dancer_Select_Store";
			}
			
			// Session_Number defaults to 1 when unset. Game_Duration is seconds divided by 60, and
			// Convert.ToInt32 rounds to the nearest even integer on ties. So 150 s gives 2.5,
			// logged as 2, and 210 s gives 3.5, logged as 4.
			LogEvent("On_SuccessPurchase", false,
				"Scene_Name", sceneName,
				"Session_Number", PlayerPrefs.GetInt(RealTime.totalSessionsKey, 1).ToString (),
				"Game_Duration",  Convert.ToInt32(PlayerPrefs.GetFloat(RealTime.totalRealTimeKey, RealTime.time) / 60f).ToString (),
				"User_Level", Game.noOfStagesUnlocked.ToString (),
				"Store_Ref", storeRef + "_" + purchasedItem.name);
			
			IPsdkAppsFlyer af = PSDKMgr.Instance.GetAppsFlyerService();
			if (af != null) {
				// Any exception from price parsing or reporting is logged and the purchase simply
				// goes unreported to AppsFlyer.
				try {
					string value = purchasedItem.localizedPriceString;
					// Keeps only digits and the locale's decimal separator from the localized price,
					// written as a dot: "$1.99", or "1,99 €" where the locale has a decimal comma,
					// becomes "1.99".
					string separator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator;
					// Grouping characters are dropped too: "$1,299.00" with a "." separator
					// becomes "1299.00".
					string amount = new string(value.Where(character => char.IsDigit(character) || separator.IndexOf(character) >= 0).ToArray()).Replace(separator, ".");
					af.ReportPurchase (amount, purchasedItem.isoCurrencySymbol);
					DebugLog("AppsFlyer::ReportPurchase \u00AD " + amount + " " + purchasedItem.isoCurrencySymbol);
				}
				catch (Exception ex) {
					Debug.LogException(ex);
				}
			}
		}
	}
}
