// Stand-in for the TabTale PSDK listener services: PsdkSingleton and the events the game subscribes to.
using System;
using UnityEngine;

namespace TabTale.Plugins.PSDK
{
	public enum AppLifeCycleResumeState
	{
		Resumed
	}

	// One instance per service, renewed (with no subscribers) when the engine resets.
	public static class PsdkSingleton<T> where T : class, new()
	{
		static T instance = new T();
		public static T Instance { get { return instance; } }

		static PsdkSingleton()
		{
			Engine.OnReset += () => instance = new T();
		}
	}

	public class PsdkStartupListnerService
	{
		public event Action onPsdkReady;

		internal void RaisePsdkReady()
		{
			onPsdkReady?.Invoke();
		}
	}

	public class PsdkEventSystem
	{
		public event Action<AppLifeCycleResumeState> onResumeEvent;

		static PsdkEventSystem()
		{
			// Coming back from the background.
			Engine.ApplicationPaused += paused =>
			{
				if (!paused)
				{
					PsdkSingleton<PsdkEventSystem>.Instance.onResumeEvent?.Invoke(AppLifeCycleResumeState.Resumed);
				}
			};
		}
	}

	public class PsdkAppShelfListnerService
	{
		public event Action<AudioClip> onPlaySoundEvent;
		public event Action onStartAnimationEndedEvent;
	}

	public class PsdkLocationListnerService
	{
		/// <summary>
		/// Of these five events only onShownEvent and onClosedEvent are ever raised in this stub,
		/// both from PsdkLocationManagerService.Show, so a location never loads, fails or sends its
		/// configuration here.
		/// </summary>
		public event Action<string> onShownEvent;
		public event Action<string> onClosedEvent;
		public event Action onConfigurationLoadedEvent;
		public event Action<string, string> onLocationFailedEvent;
		public event Action<string> onLocationLoadedEvent;

		internal void RaiseShown(string location)
		{
			onShownEvent?.Invoke(location);
		}

		internal void RaiseClosed(string location)
		{
			onClosedEvent?.Invoke(location);
		}
	}

	public class PsdkRewardedAdsListnerService
	{
		public event Action adWillShowEvent;
		public event Action<bool> adDidClosedWithResultEvent;
		public event Action adIsNotReadyEvent;
		public event Action adIsReadyEvent;

		internal void RaiseWillShow()
		{
			adWillShowEvent?.Invoke();
		}

		internal void RaiseClosed(bool rewarded)
		{
			adDidClosedWithResultEvent?.Invoke(rewarded);
		}
	}

	public class PsdkBannersListnerService
	{
		public event Action onBannerShownEvent;
		public event Action onBannerFailedEvent;
		public event Action onBannerConfigurationUpdateEvent;
	}
}
