/*
 * On a tap, after the base click sound, dispatches the currency-unlock signal carrying the pack ID
 * from the button's view.
 */
using PrineRex.Strange;

namespace PrineRex.LevelPackEconomy
{
	public class UnlockLevelPackCurrencyButtonMediator : TapButtonMediator<UnlockLevelPackCurrencyButton>
	{
		[Inject]
		private TryUnlockLevelPackCurrencySignal tryUnlockLevelPackCurrency;

		protected override void OnClick()
		{
			tryUnlockLevelPackCurrency.Dispatch(view.packID);
		}
	}
}
