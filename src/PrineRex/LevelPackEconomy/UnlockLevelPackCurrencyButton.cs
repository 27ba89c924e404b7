using PrineRex.Strange;

namespace PrineRex.LevelPackEconomy
{
	/// <summary>
	/// Unlocks its pack with currency. The locked window sets the pack.
	/// </summary>
	public class UnlockLevelPackCurrencyButton : TapButton
	{
		public int packID;
	}
}
