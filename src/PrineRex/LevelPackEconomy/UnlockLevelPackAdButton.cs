using PrineRex.Strange;

namespace PrineRex.LevelPackEconomy
{
	/// <summary>
	/// Unlocks its pack by watching an ad. The locked window sets the pack.
	/// </summary>
	public class UnlockLevelPackAdButton : TapButton
	{
		public int packID;
	}
}
