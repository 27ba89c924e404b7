/*
 * Carries the id of the pack whose reward window to open.
 */
using PrineRex.Strange;

namespace PrineRex.LevelPackEconomy
{
	public class ShowLevelPackRewardSignal : TapSignal<int> { }
}
