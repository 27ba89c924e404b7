/*
 * Logs PurchaseInit with the injected product ID and whatever purchase source AnalyticsDataHelper
 * currently holds.
 */
using PrineRex.IAP;
using strange.extensions.command.impl;

namespace PrineRex.Analytics
{
	public class PurchaseInitiatedAnalyticsCommand : AnalyticsCommand
	{
		[Inject]
		private string productID;

		#region Methods

		public override void Execute()
		{
			analyticsService.LogEvent(AnalyticsEvent.Create("PurchaseInit")
				.Parameter("source", AnalyticsDataHelper.iapSource.ToString())
				.Parameter("productID", productID)
				);
		}

		#endregion
	}
}
