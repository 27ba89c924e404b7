/*
 * Carries a pack id, or -1 for the current pack.
 */
using PrineRex.Strange;

namespace PrineRex.LevelPackEconomy
{
	public class ShowLevelPackLockedSignal : TapSignal<int> { }
}
