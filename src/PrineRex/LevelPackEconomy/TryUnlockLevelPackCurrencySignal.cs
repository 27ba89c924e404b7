/*
 * Carries the id of the pack to unlock with currency.
 */
using PrineRex.Strange;

namespace PrineRex.LevelPackEconomy
{
	public class TryUnlockLevelPackCurrencySignal : TapSignal<int> { }
}
