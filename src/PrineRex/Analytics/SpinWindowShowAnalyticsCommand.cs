/*
 * Logs SpinWindowShow whenever the shown window is exactly a SpinWindow and skips all others.
 */
using PrineRex.Spin;

namespace PrineRex.Analytics
{
	public class SpinWindowShowAnalyticsCommand : WindowAnalyticsCommand<SpinWindow>
	{
		#region Methods

		protected override void ExecuteOnWindow()
		{
			analyticsService.LogEvent(AnalyticsEvent.Create("SpinWindowShow"));
		}

		#endregion
	}
}
