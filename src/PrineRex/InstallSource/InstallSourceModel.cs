/*
 * Works out where the app was installed from and stores the answer in a StringPP value. A
 * non-empty stored value skips detection entirely. Otherwise, Initialize starts two asynchronous
 * sources, TAInstallReferrer and the Facebook deferred link, plus a ten second timer. The source
 * is decided as soon as both sources have answered or the timer ends, whichever comes first. Later
 * answers do nothing because IsInstallSourceReady then holds. The result is broadcast through
 * InstallSourceSetSignal.
 */
using System.Collections;
using JetBrains.Annotations;
using PrineRex.PlayerPrefs;
using PrineRex.Plugins;
using PrineRex.Utils.Behaviours;
using UnityEngine;

namespace PrineRex.InstallSource
{
	[UsedImplicitly]
	public class InstallSourceModel
	{
		[Inject] private InstallSourceSetSignal installSourceSetSignal;
		[Inject] private DeepLinkCallbackSignal deepLinkCallbackSignal;

		private const float WAIT_TIME_SEC = 10f;

		private readonly StringPP installSource = new StringPP(nameof(PrineRex.InstallSource) + "." 
			+ nameof(InstallSource), string.Empty);

		private string taInstallReferrerResponse;
		private string facebookDeepLinkServiceResponse;

		public bool IsInstallSourceReady => !string.IsNullOrEmpty(installSource.Value);
		public string InstallSource => installSource.Value;

		public void Initialize()
		{
			if (IsInstallSourceReady)
			{
				Debug.Log("[InstallSource] Install Source set from save: " + InstallSource);
			}
			else
			{
				InitializeTAInstallReferrer();
				InitializeFacebookDeepLinkService();
				CoroutineManager.StartCoroutine(WaitAndSetInstallOrigin());
			}
		}

		private void InitializeFacebookDeepLinkService()
		{
			var facebookDeepLinksService = new FacebookDeepLinksService();
			facebookDeepLinksService.DeeplinkCallback += OnFacebookDeepLinkServiceCallback;
			facebookDeepLinksService.Initialize();
		}

		private void InitializeTAInstallReferrer()
		{
			TAInstallReferrer.InstallReferrerCallback += OnTAInstallReferrerCallback;
			TAInstallReferrer.Initialize();
		}

		private void OnFacebookDeepLinkServiceCallback(string source)
		{
			if (string.IsNullOrEmpty(source))
			{
				// An empty Facebook answer is stored as "EMPTY". This lets
				// CheckIfInstallSourceCanBeSet tell "answered with nothing" apart from "not
				// answered yet".
				facebookDeepLinkServiceResponse = "EMPTY";
			}
			else
			{
				facebookDeepLinkServiceResponse = source;
				deepLinkCallbackSignal.Dispatch(source);
			}
			
			Debug.Log("[InstallSource] Facebook callback set: " + facebookDeepLinkServiceResponse);
			
			if (CheckIfInstallSourceCanBeSet())
			{
				SetInstallSource();
			}
		}

		private void OnTAInstallReferrerCallback(string source)
		{
			taInstallReferrerResponse = source;
			Debug.Log("[InstallSource] TAInstallReferrer callback set: " + taInstallReferrerResponse);
			
			if (CheckIfInstallSourceCanBeSet())
			{
				SetInstallSource();
			}
		}

		private bool CheckIfInstallSourceCanBeSet()
		{
			return !string.IsNullOrEmpty(facebookDeepLinkServiceResponse)
				&& !string.IsNullOrEmpty(taInstallReferrerResponse)
				&& !IsInstallSourceReady;
		}

		private void SetInstallSource()
		{
			// Facebook wins over the referrer. For example, Facebook "abc" with referrer "organic"
			// gives "facebookads", and "EMPTY" with "googleads" gives "googleads". A timeout with
			// no answers gives "other".
			if (!string.IsNullOrEmpty(facebookDeepLinkServiceResponse) && facebookDeepLinkServiceResponse != "EMPTY")
			{
				installSource.Value = "facebookads";
			}
			else if (!string.IsNullOrEmpty(taInstallReferrerResponse))
			{
				installSource.Value = NormalizeInstallSource(taInstallReferrerResponse);
			}
			else
			{
				installSource.Value = "other";
			}

			Debug.Log("[InstallSource] Install Source set: " + InstallSource);
			installSourceSetSignal.Dispatch(InstallSource);
		}

		private IEnumerator WaitAndSetInstallOrigin()
		{
			// The timer runs on CoroutineManager. It still fires after both callbacks have run,
			// but then does nothing.
			yield return new WaitForSeconds(WAIT_TIME_SEC);

			if (IsInstallSourceReady == false)
			{
				SetInstallSource();
			}
		}

		private string NormalizeInstallSource(string source)
		{
			// Unknown referrer values collapse to "other", so the stored source is one of organic,
			// facebookads, googleads or other.
			switch (source)
			{
				case "organic":
				case "facebookads":
				case "googleads":
					return source;
				default:
					return "other";
			}
		}
	}
}
