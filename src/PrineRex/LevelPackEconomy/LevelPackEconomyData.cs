using System;

namespace PrineRex.LevelPackEconomy
{
	/// <summary>
	/// Currency price to unlock a pack and currency reward for finishing it.
	/// </summary>
	[Serializable]
	public class LevelPackEconomyData
	{
		public int price;
		public int reward;
	}
}
