/*
 * Contract for one ad network: readiness and showing per placement, results through the settable
 * OnAdComplete callback, banner display through BannerShown.
 */
using UnityEngine.Events;

namespace PrineRex.Ads
{
	public interface IAdsProviderService
	{
		UnityAction<AdResultData> OnAdComplete { get; set; }
		UnityAction BannerShown { get; set; }
		string ProviderID { get; }
		bool IsBannerShown { get; }

		void Init();
		bool IsAdReady(AdPlacement placement);
		bool TryShowAd(AdPlacement placement);
		void HideBanner();
	}
}
