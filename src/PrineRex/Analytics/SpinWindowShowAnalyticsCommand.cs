using PrineRex.Spin;

namespace PrineRex.Analytics
{
	public class SpinWindowShowAnalyticsCommand : WindowAnalyticsCommand<SpinWindow>
	{
		#region Methods

		/// <summary>
		/// Has no signal binding in AnalyticsModule.
		/// </summary>
		protected override void ExecuteOnWindow()
		{
			analyticsService.LogEvent(AnalyticsEvent.Create("SpinWindowShow"));
		}

		#endregion
	}
}
