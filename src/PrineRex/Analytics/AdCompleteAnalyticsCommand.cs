/*
 * Logs an AdComplete event for every finished ad, and for rewarded placements also a
 * RewardedAdComplete event with the same parameters.
 */
using PrineRex.Ads;
using strange.extensions.command.impl;

namespace PrineRex.Analytics
{
	public class AdCompleteAnalyticsCommand : AnalyticsCommand
	{
		[Inject]
		private AdResultData resultData;

		#region Methods

		public override void Execute()
		{
			analyticsService.LogEvent(AnalyticsEvent.Create("AdComplete")
				.Parameter("placement", resultData.placement.ToString())
				.Parameter("provider", resultData.provider)
				.Parameter("result", resultData.result.ToString()));
			
			// Rewarded means Currency, DoubleSpin, DoubleGift, LevelPack or LevelSpin; a
			// DoubleSpin result yields two events, a Level result one.
			if (resultData.placement.IsRewarded())
			{
				analyticsService.LogEvent(AnalyticsEvent.Create("RewardedAdComplete")
				.Parameter("placement", resultData.placement.ToString())
				.Parameter("provider", resultData.provider)
				.Parameter("result", resultData.result.ToString()));
			}
		}

		#endregion
	}
}
