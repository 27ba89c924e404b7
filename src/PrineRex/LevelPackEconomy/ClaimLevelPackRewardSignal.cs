/*
 * Signal with no payload, for requesting the level pack reward claim.
 */
using PrineRex.Strange;

namespace PrineRex.LevelPackEconomy
{
	public class ClaimLevelPackRewardSignal : TapSignal { }
}
