/*
 * Mediator for the restore button. A click logs a "RestorePurchases" analytics event, then asks
 * IAPModel to restore.
 */
using PrineRex.Analytics;
using PrineRex.Strange;

namespace PrineRex.IAP
{
	public class RestorePurchasesBtnMediator : TapButtonMediator<RestorePurchasesBtn>
	{
		[Inject] private IAPModel iapModel;
		[Inject] private IAnalyticsService analyticsService;
	
		public override void OnRegister()
		{
			// The button is hidden on register, before the base setup runs.
			view.gameObject.SetActive(false);
			base.OnRegister();
		}

		protected override void OnClick()
		{
			analyticsService.LogEvent(AnalyticsEvent.Create("RestorePurchases"));
			
			iapModel.RestorePurchases();
		}
	}
}
