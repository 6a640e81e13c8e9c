// Stand-in for the TabTale PSDK (ads and analytics): PSDKMgr and its services, printing instead of showing.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TabTale.Plugins.PSDK
{
	public enum LocationMgrStatus
	{
		SHOWING
	}

	public interface IPsdkRewardedAds
	{
		bool IsAdReady();
		void ShowAd();
	}

	public interface IPsdkBanners
	{
		bool Show();
		bool IsActive();
		void Hide();
	}

	public interface IPsdkAppShelf
	{
		bool IsLocationReady(string location);
		void Close();
	}

	public interface IPsdkAppsFlyer
	{
		void ReportPurchase(string amount, string currency);
	}

	public class PSDKMgr
	{
		static PSDKMgr instance = new PSDKMgr();
		public static PSDKMgr Instance { get { return instance; } }

		readonly PsdkAnalyticsService analytics = new PsdkAnalyticsService();
		readonly PsdkLocationManagerService locations = new PsdkLocationManagerService();
		readonly PsdkAppLifecycleManager lifecycle = new PsdkAppLifecycleManager();
		readonly Ads ads = new Ads();
		bool isSetUp;

		static PSDKMgr()
		{
			Engine.OnReset += () => instance = new PSDKMgr();
		}

		public bool Setup(string configuration, string language)
		{
			isSetUp = true;
			PsdkSingleton<PsdkStartupListnerService>.Instance.RaisePsdkReady();
			return true;
		}

		public void AppIsReady()
		{
		}

		// Null until Setup.
		public PsdkAnalyticsService GetAnalyticsService(bool create)
		{
			return isSetUp ? analytics : null;
		}

		public IPsdkRewardedAds GetRewardedAdsService()
		{
			return ads;
		}

		public IPsdkBanners GetBannersService()
		{
			return ads;
		}

		public IPsdkAppShelf GetAppShelf()
		{
			return ads;
		}

		public IPsdkAppsFlyer GetAppsFlyerService()
		{
			return ads;
		}

		public PsdkLocationManagerService GetLocationManagerService()
		{
			return locations;
		}

		public PsdkAppLifecycleManager GetAppLifecycleManager()
		{
			return lifecycle;
		}
	}

	public class PsdkAnalyticsService
	{
		public void LogEvent(string eventName, Dictionary<string, string> eventParams, bool timed)
		{
			Engine.Print("[analytics] " + eventName + Pairs(eventParams));
		}

		public void EndLogEvent(string eventName, Dictionary<string, string> eventParams)
		{
			Engine.Print("[analytics] end " + eventName + Pairs(eventParams));
		}

		static string Pairs(Dictionary<string, string> eventParams)
		{
			string text = string.Empty;
			foreach (KeyValuePair<string, string> pair in eventParams ?? new Dictionary<string, string>())
			{
				text += " " + pair.Key + "=" + pair.Value;
			}
			return text;
		}
	}

	public class PsdkLocationManagerService
	{
		// Shown at once, closed on the next frame.
		public LocationMgrStatus Show(string location)
		{
			Engine.Print("[ad] location " + location);
			PsdkSingleton<PsdkLocationListnerService>.Instance.RaiseShown(location);
			Engine.Later(0f, () => PsdkSingleton<PsdkLocationListnerService>.Instance.RaiseClosed(location));
			return LocationMgrStatus.SHOWING;
		}
	}

	public class PsdkAppLifecycleManager
	{
		public void SetConfigParams(int a, int b)
		{
		}
	}

	// Rewarded video, banner, app shelf and AppsFlyer in one object.
	class Ads : IPsdkRewardedAds, IPsdkBanners, IPsdkAppShelf, IPsdkAppsFlyer
	{
		bool bannerActive;

		public bool IsAdReady()
		{
			// Always ready in this stub; the real service can lack an ad, which its
			// adIsNotReadyEvent reports.
			return true;
		}

		// Watched to the end about a second later.
		public void ShowAd()
		{
			Engine.Print("[ad] rewarded video");
			PsdkSingleton<PsdkRewardedAdsListnerService>.Instance.RaiseWillShow();
			// In this stub every ad closes a second later with a reward (true), whatever the
			// player does; a real one can close without it.
			Engine.Later(1f, () => PsdkSingleton<PsdkRewardedAdsListnerService>.Instance.RaiseClosed(true));
		}

		public bool Show()
		{
			if (!bannerActive)
			{
				Engine.Print("[ad] banner shown");
			}
			bannerActive = true;
			return true;
		}

		public bool IsActive()
		{
			return bannerActive;
		}

		public void Hide()
		{
			if (bannerActive)
			{
				Engine.Print("[ad] banner hidden");
			}
			bannerActive = false;
		}

		public bool IsLocationReady(string location)
		{
			return true;
		}

		public void Close()
		{
		}

		public void ReportPurchase(string amount, string currency)
		{
			Engine.Print("[appsflyer] purchase " + amount + " " + currency);
		}
	}
}
