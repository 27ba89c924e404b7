/*
 * Builds a ResultWindow from the gameplay model's win data. It passes the level name, the star
 * counts and the spin availability and cost, and a reward paid only for stars above those already
 * claimed for the level.
 */
using JetBrains.Annotations;
using PrineRex.Gameplay;
using PrineRex.LevelPackEconomy;
using PrineRex.LevelPacks;
using PrineRex.Spin;
using PrineRex.Windows;
using UnityEngine;

namespace PrineRex.Result
{
	[UsedImplicitly]
	public class ResultWindowConstructor : IWindowConstructor<ResultWindow>
	{
		[Inject]
		private GameplayModel gameplayModel;
		[Inject]
		private SpinModel spinModel;
		[Inject]
		private LevelPacksModel levelPacksModel;
		[Inject]
		private LevelPackEconomyConfig levelPackEconomyConfig;

		private GameplayWinData Data
		{
			get { return gameplayModel.winData; }
		}

		public void Construct(ResultWindow window)
		{
			var lastStars = levelPacksModel.GetLevelRewardClaimed(Data.packID, Data.levelID);
			// Example: 3 stars now, 1 claimed before and a starRewardAmount of 10 give a reward of
			// 20. Earning fewer stars than already claimed gives 0, not a negative value.
			var reward = Mathf.Max(0, Data.stars - lastStars) * levelPackEconomyConfig.starRewardAmount;
			
			window.Initialize(LevelUtils.GetLevelName(Data.packID, Data.levelID),
				Data.stars, Data.totalStars, reward, spinModel.IsLevelSpinAvailable, spinModel.IsLevelSpinFree);
		}
	}
}
