/*
 * Logs the outcome of a purchase with its source and product ID, and skips restores entirely.
 */
using PrineRex.IAP;
using strange.extensions.command.impl;

namespace PrineRex.Analytics
{
	public class PurchaseCompleteAnalyticsCommand : AnalyticsCommand
	{
		#region Fields

		[Inject]
		private PurchaseResultData resultData;

		#endregion

		#region Methods

		public override void Execute()
		{
			if (resultData.isRestore) return;

			analyticsService.LogEvent(AnalyticsEvent.Create(EventName)
				.Parameter("source", AnalyticsDataHelper.iapSource.ToString())
				.Parameter("productID", resultData.productID));
		}

		string EventName
		{
			// Only PurchaseStatus.Success gives PurchaseComplete; every other status is logged as
			// PurchaseFail.
			get { return resultData.status == PurchaseStatus.Success ? "PurchaseComplete" : "PurchaseFail"; }
		}

		#endregion
	}
}
