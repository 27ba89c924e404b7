/*
 * Sources an in-app purchase can be tagged with for analytics.
 */
namespace PrineRex.Analytics
{
	public enum IAPSource
	{
		Marketplace,
		NoAdsWindow
	}
}
