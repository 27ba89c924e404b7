/*
 * Fetches the deferred app link from the Facebook SDK and reports the value of its "origin" query
 * parameter through DeeplinkCallback. Initialize starts the SDK only if it is not running, then
 * activates the app and requests the link. If SDK initialization fails, the error is logged and
 * the callback never fires.
 */
using Facebook.Unity;
using PrineRex.Utils.Extensions;
using PrineRex.Utils.Parse;
using UnityEngine;
using UnityEngine.Events;

namespace PrineRex.InstallSource
{
	public class FacebookDeepLinksService
	{
		public UnityAction<string> DeeplinkCallback { get; set; }

		public void Initialize()
		{
			if (FB.IsInitialized == false)
			{
				Debug.Log("[FacebookDeepLinksService] Facebook not initialized - proceeding with initialization");
				FB.Init(OnInitCompleted);
			}
			else
			{
				Debug.Log("[FacebookDeepLinksService] Facebook service already initialized - proceeding with app activation");
				Activate();
			}
		}

		private void OnInitCompleted()
		{
			if (FB.IsInitialized)
			{
				Debug.Log("[FacebookDeepLinksService] Facebook service initialization completed - proceeding with app activation");
				Activate();
			}
			else
			{
				Debug.LogError("[FacebookDeepLinksService] Failed to initialize facebook service");
			}
		}

		private void Activate()
		{
			FB.ActivateApp();
			FB.Mobile.FetchDeferredAppLinkData(OnDeepLinkCallback);
		}

		private void OnDeepLinkCallback(IAppLinkResult result)
		{
			// A missing result, a missing URL, or a URL without "origin" yields an empty string.
			// The listener therefore hears back once the fetch answers, whatever the link holds.
			if (result != null && result.TargetUrl != null && result.TargetUrl.Contains("origin"))
			{
				string installSource = URLUtils.GetQueryValue(result.TargetUrl, "origin");
				DeeplinkCallback.Dispatch(installSource);
			}
			else
			{
				DeeplinkCallback.Dispatch(string.Empty);
			}
		}
	}
}
