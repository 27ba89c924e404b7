/*
 * Handles a rate button tap by logging a RateClick analytics event and then marking the rate as
 * clicked on the rater model.
 */
using PrineRex.Analytics;
using PrineRex.Strange;

namespace PrineRex.Rater
{
	public class RateButtonMediator : TapButtonMediator<RateButton>
	{
		[Inject]
		private RaterModel raterModel;
		[Inject]
		private IAnalyticsService analyticsService;

		protected override void OnClick()
		{
			analyticsService.LogEvent(AnalyticsEvent.Create("RateClick"));
			raterModel.RateClicked();
		}
	}
}
