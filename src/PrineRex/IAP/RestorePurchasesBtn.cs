/*
 * Empty TapButton subclass whose behaviour lives in RestorePurchasesBtnMediator.
 */
using PrineRex.Strange;

namespace PrineRex.IAP
{
	public class RestorePurchasesBtn : TapButton
	{
	
	}
}
