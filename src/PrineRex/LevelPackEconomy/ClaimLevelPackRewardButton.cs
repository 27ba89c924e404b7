using PrineRex.Strange;

namespace PrineRex.LevelPackEconomy
{
	/// <summary>
	/// Marker view for ClaimLevelPackRewardButtonMediator.
	/// </summary>
	public class ClaimLevelPackRewardButton : TapButton
	{
	}
}
