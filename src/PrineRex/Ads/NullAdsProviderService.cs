/*
 * Ad provider that shows nothing: it reports every placement as ready and logs a fake show. After
 * the frame ends, it reports the ad as Finished under provider ID "null". Banner visibility is
 * only a flag, set by showing the Banner placement and cleared by HideBanner.
 */
using System.Collections;
using JetBrains.Annotations;
using PrineRex.Utils.Behaviours;
using PrineRex.Utils.Extensions;
using UnityEngine;
using UnityEngine.Events;

namespace PrineRex.Ads
{
	[UsedImplicitly]
	public class NullAdsProviderService : IAdsProviderService
	{
		bool bannerShown;

		#region Properties

		public UnityAction<AdResultData> OnAdComplete
		{
			get;
			set;
		}

		public UnityAction BannerShown
		{
			get;
			set;
		}

		#endregion

		#region Methods

		public void Init()
		{
		}

		public bool IsAdReady(AdPlacement placement)
		{
			return true;
		}

		public bool TryShowAd(AdPlacement placement)
		{
			CoroutineManager.StartCoroutine(DispatchOnComplete(placement));

			UnityEngine.Debug.LogFormat("[Ads] Fake ad shown. Placement: {0}.", placement);
			if (placement == AdPlacement.Banner)
				bannerShown = true;
			return true;
		}

		public bool IsBannerShown
		{
			get { return bannerShown; }
		}

		public void HideBanner()
		{
			bannerShown = false;
		}

		IEnumerator DispatchOnComplete(AdPlacement placement)
		{
			// Waiting for the end of the frame makes OnAdComplete fire after TryShowAd has
			// returned, not inside the call.
			yield return new WaitForEndOfFrame();
			OnAdComplete.Dispatch(new AdResultData(placement, AdResult.Finished, ProviderID));
		}

		public string ProviderID
		{
			get { return "null"; }
		}

		#endregion
	}
}
