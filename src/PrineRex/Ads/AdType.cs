/*
 * Ad formats: rewarded, interstitial and banner, with Rewarded as the default.
 */
namespace PrineRex.Ads
{
	public enum AdType
	{
		Rewarded,
		Interstitial,
		Banner
	}
}
