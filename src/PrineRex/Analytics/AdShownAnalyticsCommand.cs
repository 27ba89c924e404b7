/*
 * Logs AdShow with placement and provider each time an ad is shown, plus RewardedAdShow when the
 * placement's type is Rewarded.
 */
using PrineRex.Ads;
using strange.extensions.command.impl;

namespace PrineRex.Analytics
{
	public class AdShownAnalyticsCommand : AnalyticsCommand
	{
		[Inject]
		private AdShowData showData;

		#region Methods

		public override void Execute()
		{
			analyticsService.LogEvent(AnalyticsEvent.Create("AdShow")
				.Parameter("placement", showData.placement.ToString())
				.Parameter("provider", showData.provider));
			
			// A Banner or Level placement stops here with only one event.
			if (showData.placement.IsRewarded())
			{
				analyticsService.LogEvent(AnalyticsEvent.Create("RewardedAdShow")
				.Parameter("placement", showData.placement.ToString())
				.Parameter("provider", showData.provider));
			}
		}

		#endregion
	}
}
