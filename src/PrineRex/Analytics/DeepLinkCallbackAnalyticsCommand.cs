/*
 * Logs DeepLinkCLick with the injected origin string each time a deep-link callback fires.
 */
namespace PrineRex.Analytics
{
	public class DeepLinkCallbackAnalyticsCommand : AnalyticsCommand
	{
		[Inject]
		private string origin;

		#region Methods

		public override void Execute()
		{
			analyticsService.LogEvent(AnalyticsEvent.Create("DeepLinkCLick")
				.Parameter("origin", origin));
		}

		#endregion
	}
}
