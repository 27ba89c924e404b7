/*
 * Purchase signals: initiation carries the product ID, and completion carries the purchase result
 * data.
 */
using PrineRex.Strange;

namespace PrineRex.IAP
{
	public class IAPInitializedSignal : TapSignal
	{
		
	}
	
	public class PurchaseInitiatedSignal : TapSignal<string /*productID*/>
	{
	}

	public class PurchaseCompleteSignal : TapSignal<PurchaseResultData> /*result*/
	{
	}
}
