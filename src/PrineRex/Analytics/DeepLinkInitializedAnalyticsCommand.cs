/*
 * Records the install origin as the UA_Source user property on all services, then logs
 * DeepLinkInit with it.
 */
namespace PrineRex.Analytics
{
	public class DeepLinkInitializedAnalyticsCommand : AnalyticsCommand
	{
		[Inject]
		private string installOrigin;

		#region Methods

		public override void Execute()
		{
			analyticsService.SetUserProperty("UA_Source", installOrigin);
			analyticsService.LogEvent(AnalyticsEvent.Create("DeepLinkInit")
				.Parameter("installOrigin", installOrigin));
		}

		#endregion
	}
}
