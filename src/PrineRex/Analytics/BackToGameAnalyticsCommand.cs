/*
 * Logs BackToGameShow with the current tab's name each time the back-to-game prompt is shown.
 */
using PrineRex.Tab;

namespace PrineRex.Analytics
{
	public class BackToGameAnalyticsCommand : AnalyticsCommand
	{
		[Inject]
		private TabModel tabModel;

		#region Methods

		public override void Execute()
		{
			analyticsService.LogEvent(AnalyticsEvent.Create("BackToGameShow")
				.Parameter("tab", tabModel.currentTab.ToString()));
		}

		#endregion
	}
}
