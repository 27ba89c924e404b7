/*
 * Carries the id of the pack to unlock by watching an ad.
 */
using PrineRex.Strange;

namespace PrineRex.LevelPackEconomy
{
	public class TryUnlockLevelPackAdSignal : TapSignal<int> { }
}
