using System.Collections.Generic;
using PrineRex.Config;
using UnityEngine;

namespace PrineRex.LevelPackEconomy
{
	[CreateAssetMenu(fileName = "LevelPackEconomyConfig", menuName = "PrineRex/LevelPackEconomyConfig")]
	public class LevelPackEconomyConfig : AbstractConfig
	{
		/// <summary>
		/// Currency paid per newly collected star of a level.
		/// </summary>
		public int starRewardAmount;

		[SerializeField]
		private List<LevelPackEconomyData> levelPacks = new List<LevelPackEconomyData>();

		/// <summary>
		/// Indexed by pack ID.
		/// </summary>
		public LevelPackEconomyData GetData(int packID)
		{
			return levelPacks[packID];
		}
	}
}
